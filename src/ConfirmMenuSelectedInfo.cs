/// <summary>
/// 命令消息的参数，原样交给lua
/// </summary>
public class ConfirmMenuSelectedInfo
{
}
