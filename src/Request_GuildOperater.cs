using UnityEngine;
/// <summary>
/// 不同职位的寇克操作
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GuildOperater
{
    /// <summary>
    /// 请求ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int operaterID ;
  
    /// <summary>
    /// 目标对象的ID
    /// </summary>
    [ProtoBuf.ProtoMember(4)]
    public string targetID ;

 

}
