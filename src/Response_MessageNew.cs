/*
 * Pushed message carrying one MessageData at field 1, with no msgID or errorCode.
 */
using UnityEngine;
/// <summary>
/// 推送有新消息
/// </summary>
[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MessageNew 
{

    [ProtoBuf.ProtoMember(1)]
    public MessageData message;
}
