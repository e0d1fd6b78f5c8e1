/*
 * Reply holding OneTaskData entries as repeated field 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 任务获取返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_TaskData
{
    /// <summary>
    /// Untagged, like errorCode, so protobuf-net leaves it out.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 任务编号 
    /// </summary>

    [ProtoBuf.ProtoMember(1)]
    public List<OneTaskData> tasks ;
}
