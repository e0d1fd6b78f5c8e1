/*
 * Request carrying an int-to-int dictionary in field 1, shaped like the equipment change request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 网络技能更换
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_TerrianChange
{
    [ProtoBuf.ProtoMember(1)]
    public Dictionary<int , int> terrians;
}
