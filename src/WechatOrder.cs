/*
 * Plain class, without protobuf or Serializable attributes, holding payment order parameters as
 * public fields; all are strings except the int total_fee.
 */
using UnityEngine;


//订单相关协议
/// <summary>
/// 微信订单
/// </summary>
public class WechatOrder
{
    public string appid;
    public string mch_id;
    public string nonce_str;
    public string sign;
    public string sign_type;
    public string body;
    public string attach;
    public int total_fee;
    public string out_trade_no;
    public string time_start;
    public string spbill_create_ip;
    public string notify_url;
    public string trade_type;
    public string prepayid;
    public string timestamp;
}
