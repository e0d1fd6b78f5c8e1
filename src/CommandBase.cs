public abstract class CommandBase
{
    /// <summary>
    /// 在DemoAgent层的CommandExec下调用。系统统一接口。
    /// 仅此处基于MessageManager构建。
    /// 若想要其他系统访问本Command，研究MessageManager所带接口
    /// </summary>
    public void Register()
    {
        // Passes the current messageId, so it must hold the wanted id before this call; the
        // default 0 registers under id 0.
        GameDemoAgent.Instance().message.RegisterCommand(this, messageId);
    }
    /// <summary>
    /// 模版函数，响应消息执行的入口函数
    /// 在此处区分消息所携带的参数类型并比重载函数执行
    /// </summary>
    /// <param name="message">消息ID</param>
    /// <param name="userdata">消息携带参数</param>
    public void ExecCommand(IMessage message, object userdata = null)
    {
        // Single entry point for the queue; subclasses put their behaviour in Execute.
        Execute(message, userdata);
    }

    public void ResetCommand()
    {
        GameDemoAgent.Instance().message.RemoveCommand(this);
    }

    /// <summary>
    /// 消息执行的函数。实际消息响应入口
    /// 纯虚函数，需要在各个CommandChild中给出每类命令的具体响应函数。
    /// 消息与命令执行关系一一对应。
    /// </summary>
    /// <param name="message"></param>
    /// <param name="userdata"></param>
    public abstract void Execute(IMessage message, object userdata = null);

    /// <summary>
    /// Command在FixedUpdate中调用，供系统调用的统一接口
    /// FixedUpdate可能需要的运作。
    /// </summary>
    public abstract void FixedUpdate();

    /// <summary>
    /// 监听的消息id
    /// </summary>
    public int messageId { get; set; }

}
