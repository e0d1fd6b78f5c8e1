/*
 * Has no ProtoMember fields, so protobuf-net serializes it as empty.
 */
using UnityEngine;
/// <summary>
/// 发邮件返回
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_MessageSend {

    public uint msgID;
    public uint errorCode;


}
