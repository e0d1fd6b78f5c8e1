/// <summary>
/// 网络消息类型
/// </summary>
public enum NetMsgType
{
}
