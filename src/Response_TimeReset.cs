using UnityEngine;
/// <summary>
/// 时间复位
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_TimeReset
{
    /// <summary>
    /// Not part of the protobuf contract.
    /// </summary>
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 复位ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint resetID ;
}
