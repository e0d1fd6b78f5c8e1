using UnityEngine;
/// <summary>
/// 对战招待信息
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_BattleDetail
{
    /// <summary>
    /// 擂台ID
    /// </summary>
    [ProtoBuf.ProtoMember(1)]
    public int battleID;
}
