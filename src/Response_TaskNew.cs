using UnityEngine;
/// <summary>
/// 任务 推送有新任务
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_TaskNew
{
    /// <summary>
    /// Outside the protobuf contract, so it stays at its default.
    /// </summary>
    public uint msgID;
    public uint errorCode;

    /// <summary>
    /// 一份新任务
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public OneTaskData task ;


}
