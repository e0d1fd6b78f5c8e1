/// <summary>
/// Five client connection states, numbered implicitly 0 to 4 in order.
/// </summary>
public enum ClientStatus
{
    Close,
    Connecting,
    Connected,
    Disconnected,
    Error,
}
