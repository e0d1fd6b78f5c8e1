using UnityEngine;
/// <summary>
/// 任务获取
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_TaskData
{


}
