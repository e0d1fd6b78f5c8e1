/*
 * Day-change reply whose only serialized field is the int ticker at tag 1.
 */
using UnityEngine;
/// <summary>
/// 每天有刷新
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_DayChange
{
    public uint msgID;
    public uint errorCode;

    [ProtoBuf.ProtoMember(1)]
    public int ticker;
}
