using UnityEngine;
/// <summary>
/// 新任务
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_TaskNew
{


}
