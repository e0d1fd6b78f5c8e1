/// <summary>
/// 命令系统入口：持有命令消息队列，CommandBase.Register/ResetCommand 经此注册和移除命令
/// </summary>
public class GameDemoAgent
{
    /// <summary>
    /// Creates the agent on the first call and hands back that same instance afterwards, so every
    /// caller shares one message queue.
    /// </summary>
    public static GameDemoAgent Instance()
    {
        if (instance == null)
        {
            instance = new GameDemoAgent();
        }
        return instance;
    }

    #region Public Variables
    // 命令消息队列
    public CommandManager message = new CommandManager();
    #endregion Public Variables

    #region Private Variables
    /// <summary>
    /// Null until the first Instance call.
    /// </summary>
    private static GameDemoAgent instance;
    #endregion Private Variables
}
