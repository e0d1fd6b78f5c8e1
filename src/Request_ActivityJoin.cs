using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 参与活动
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_ActivityJoin
{
    /// <summary>
    /// 活动ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public List<int> activityIDs ;
}
