using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 消息数据
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class MessageData : System.IComparable
{
    /// <summary>
    /// 消息ID 全局自增
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int ID;

    /// <summary>
    /// 发送的用户
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public string userID;

    /// <summary>
    /// 消息标题
    /// </summary>
    [ProtoBuf.ProtoMember(3)]
    public int title ;
    /// <summary>
    /// 用户名
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string userName ;
    /// <summary>
    /// 消息文本
    /// </summary>
    [ProtoBuf.ProtoMember(5)]
	public string message ;
    /// <summary>
    /// 时间戳
    /// </summary>
    [ProtoBuf.ProtoMember(6)]
    public int ticker;

    /// <summary>
    /// 消息类型 文本 单附件 多福建
    /// </summary>
    [ProtoBuf.ProtoMember(7)]
    public int type;

    /// <summary>
    /// 系统的参数
    /// </summary>
    [ProtoBuf.ProtoMember(8)]
    public string parameter;
    /// <summary>
    /// 附件
    /// </summary>
    [ProtoBuf.ProtoMember(9)]
    public List<PropData> reward;

    /// <summary>
    /// Orders by ticker descending, so a sort puts the newest message first. Example: this.ticker 5
    /// against other.ticker 9 returns 1, which places 5 after 9.
    /// </summary>
    public int CompareTo(object obj)
    {
        // obj is cast with "as", so any non-MessageData argument makes this expression throw on
        // the null.
        if((obj as MessageData).ticker >= ticker)
        {
            // Also taken when the tickers are equal.
            return 1;
        }
        else
        {
            // Taken only when this message is strictly newer.
            return -1;
        }
    }
}
