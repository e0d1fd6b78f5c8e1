using UnityEngine;
/// <summary>
/// 擂台对战结束请求
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_BattleEnd
{
    //不需要传数据





}
