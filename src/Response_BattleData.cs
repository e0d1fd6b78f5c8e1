/*
 * Reply holding BattleData records as repeated protobuf field 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 擂台获取的返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_BattleData
{
    /// <summary>
    /// Untagged, as is errorCode, so protobuf-net skips both when reading or writing.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 消息 如果没有则添加
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<BattleData> battles ;

}
