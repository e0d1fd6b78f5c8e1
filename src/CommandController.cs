/// <summary>
/// 把命令消息加入GameDemoAgent的命令消息队列
/// </summary>
public class CommandController
{
    #region Public Functions
    /// <summary>
    /// Puts userdata into the shared GameDemoAgent queue as the NetMessage payload; sender is not
    /// passed on.
    /// </summary>
    public void SendCommand(int messageId, object sender, object userdata)
    {
        GameDemoAgent.Instance().message.DispatchMessage(new NetMessage(messageId, userdata, 0));
    }
    #endregion Public Functions
}
