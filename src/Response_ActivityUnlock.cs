using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 活动解锁
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_ActivityUnlock
{
    /// <summary>
    /// Not a ProtoMember, so it never comes off the wire.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 解锁要给返回
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<int> activityIDs ;

    /// <summary>
    /// 0为解锁成功 1为主动活动未开启 2为活动已经解锁 3，为被动活动未激活
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public List<uint> resultCodes ;

}
