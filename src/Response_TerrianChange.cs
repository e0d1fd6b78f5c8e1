/*
 * Reply echoing the int-to-int dictionary at tag 1 and adding a PropData reward list at tag 2.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 网络技能更换
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_TerrianChange
{
    public uint msgID;
    public uint errorCode;

    [ProtoBuf.ProtoMember(1)]
    public Dictionary<int , int> terrians;


    [ProtoBuf.ProtoMember(2)]
    public  List<PropData> reward;
}
