using UnityEngine;
/// <summary>
/// 擂台获取
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_BattleData
{
  //由于刷新时 获取的基本信息里面会发举办的擂台信息 所以这里 直接传了一个空 的

}
