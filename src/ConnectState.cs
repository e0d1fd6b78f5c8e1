/// <summary>
/// Implicit values run from 0 to 3, so Disconnect is the default state.
/// </summary>
public enum ConnectState
{
    Disconnect,//未连接

    Connecting,//连接中

    Connected,//已连接

    DisconnectByServer//服务器断开连接
}
