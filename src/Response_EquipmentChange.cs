/*
 * Echoes the int-to-int equipment dictionary at tag 1, as in the request; untagged msgID and
 * errorCode stay off the wire.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 装备切换
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_EquipmentChange
{
    public uint msgID;
    public uint errorCode;

    [ProtoBuf.ProtoMember(1)]
    public Dictionary<int , int> equipments;
}
