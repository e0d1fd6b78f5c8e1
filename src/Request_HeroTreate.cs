using UnityEngine;
/// <summary>
/// 英雄出现
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_HeroTreate
{
    /// <summary>
    /// 英雄ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public uint heroID;
}
