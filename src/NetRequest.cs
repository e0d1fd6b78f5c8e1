/*
 * Protobuf envelope that carries main and sub command IDs, payload bytes and a message ID as
 * fields 1 to 4.
 */
using System;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class NetRequest : ICommond
{
    [ProtoMember(1)]
    public uint mainCmdID;
    [ProtoMember(2)]
    public int subCmdID;
    [ProtoMember(3)]
    public byte[] data;
    [ProtoMember(4)]
    public uint msgID;
}
