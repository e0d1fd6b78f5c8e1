/*
 * Request listing activity IDs to unlock; protobuf-net writes the list as repeated field 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 活动点开后解锁
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ActivityUnlock
{

    [ProtoBuf.ProtoMember(1)]
    public List<int> activityIDs ;


}
