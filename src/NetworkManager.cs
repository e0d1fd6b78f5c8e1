/// <summary>
/// 网络管理，由MessageManager创建
/// </summary>
public class NetworkManager
{
}
