using UnityEngine;
/// <summary>
/// 时间复位
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_TimeReset
{
    /// <summary>
    /// 复位ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint resetID ;
}
