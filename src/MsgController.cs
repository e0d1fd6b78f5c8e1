/// <summary>
/// 消息控制器：网络消息的lua处理函数和命令消息的发送
/// </summary>
public class MsgController
{
    #region Public Functions
    /// <summary>
    /// Creates new controllers on every call, so a second Init drops handlers registered on the
    /// earlier NetController.
    /// </summary>
    public void Init()
    {
        netController = new NetController();
        commandController = new CommandController();
    }
    #endregion Public Functions

    #region Public Variables
    /// <summary>
    /// Null until Init runs.
    /// </summary>
    public NetController netController;
    public CommandController commandController;
    #endregion Public Variables
}
