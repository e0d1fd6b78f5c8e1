/*
 * Request carrying equipment assignments as an int-to-int dictionary, which protobuf-net sends as
 * repeated key/value entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 装备更换
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_EquipmentChange
{
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<int , int> equipments;
}
