/*
 * Order request whose three tagged fields use the same tags 1 to 3 as Response_GoodsOrderInfo.
 */
using UnityEngine;
/// <summary>
/// 充值
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Request_GoodsOrderInfo
{
  [ProtoBuf.ProtoMember(1)]
  public  int platform;

    [ProtoBuf.ProtoMember(2)]
    public int orderType;
    [ProtoBuf.ProtoMember(3)]
    public int goodsID;

}
