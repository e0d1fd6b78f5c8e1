using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 擂台参加
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_BattleJoin
{
    /// <summary>
    /// 英雄阵容
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<uint> heros;
    /// <summary>
    /// 擂台ID
    /// </summary>
    [ProtoBuf.ProtoMember(2)]
    public uint fieldID;
}
