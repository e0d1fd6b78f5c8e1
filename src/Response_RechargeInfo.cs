using UnityEngine;
using System.Collections.Generic;
using System.Collections.Generic;
/// <summary>
/// 充值消息返回 用于数据库记录
/// </summary>

[System.Serializable]
[ProtoBuf.ProtoContract]
public class Response_RechargeInfo
{
	/// <summary>
	/// The attribute still binds to result because the doc comment between them is not code; 0
	/// means success and -1 failure.
	/// </summary>
	[ProtoBuf.ProtoMember(1)]
	/// <summary>
	/// 结果 0 为成功 -1 为失败
	/// </summary>
	public int result;

	/// <summary>
	/// 订单类型 1 为商品，2 为月卡，3，为祈祷气氛 
	/// </summary>
	[ProtoBuf.ProtoMember(2)]
	public int orderType;

	/// <summary>
	/// Undocumented id read together with orderType; reward, at 4, is null when no items are sent.
	/// </summary>
	[ProtoBuf.ProtoMember(3)]
	public int goodsID;
	/// <summary>
	/// 奖励
	/// </summary>
	[ProtoBuf.ProtoMember(4)]
	public List<PropData> reward;



}
