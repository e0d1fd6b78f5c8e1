/*
 * Echoes the join request's heros and fieldID at tags 1 and 2, adding a reward list at tag 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 擂台参加的返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_BattleJoin
{
    /// <summary>
    /// msgID and errorCode carry no ProtoMember tag, so protobuf-net leaves them out.
    /// </summary>
    public uint msgID;
    public uint errorCode;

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

    [ProtoBuf.ProtoMember(3)]
    public List<PropData> reward;

}
