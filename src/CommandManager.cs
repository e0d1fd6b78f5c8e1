/*
 * Routes queued messages to commands: each command is registered under one message id,
 * DispatchMessage queues messages, and OnFixedUpdate takes one message per call and runs the
 * command registered for its id.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class CommandManager
{
    #region Public Functions
    /// <summary>
    /// 消息注册响应处理机制 
    /// </summary>
    /// <param name="command">需要响应的命令</param>
    /// <param name="messageId">该命令监听的消息</param>
    public void RegisterCommand(CommandBase command, int messageId)
    {
        //  给监听目标赋messageId。表示跟目标是否在监听消息无关
        command.messageId = messageId;
        //  处理注册消息
        {
            // Dictionary.Add throws on a second command for the same id, and command.messageId has
            // already been overwritten by then.
            messageCommandDict.Add(command.messageId, command);     //  注册监听消息发生时要执行的对象
        }
    }

    /// <summary>
    /// 移除命令对其监听消息的注册
    /// </summary>
    /// <param name="command">需要移除的命令</param>
    public void RemoveCommand(CommandBase command)
    {
        // Removes the entry only while it still points to this command, so a command cannot
        // unregister a different command under its id.
        if (messageCommandDict.ContainsKey(command.messageId) && messageCommandDict[command.messageId] == command)
        {
            messageCommandDict.Remove(command.messageId);
        }
    }

    /// <summary>
    /// 在FrameWork的OnFixedUpdate中调用
    /// 一般管理需求
    /// </summary>
    public void OnFixedUpdate()
    {
        //  没有需要执行的消息命令，返回
        if (commandQueue.Count <= 0)
        {
            // Only one message is handled per call, so three queued messages take three fixed
            // updates.
            return;
        }

        //  从队列头部中取出元素，存储在IMessage类型变量message中
        IMessage message = commandQueue.Dequeue();

        //  判断是否存在对应CommandBase对象，如果存在将其在command保存
        if (!this.messageCommandDict.ContainsKey(message.messageId))
        {
            // A message whose id has no command is dropped, because it has already been dequeued.
            return;
        }
        CommandBase command = this.messageCommandDict[message.messageId];

        //  一旦在消息队列中发现命令，立即执行
        command.ExecCommand(message, message.userdata);
    }

    /// <summary>
    /// 把一个消息加入command消息队列中
    /// </summary>
    /// <param name="message"></param>
    public void DispatchMessage(IMessage message)
    {
        //  加入消息队列
        this.commandQueue.Enqueue(message);
    }

    /// <summary>
    /// 直接清空队列里的所有消息
    /// </summary>
    public void ClearAllMessage()
    {
        commandQueue.Clear();
    }
    #endregion Public Functions

    #region Public Variables
    #endregion Public Variables

    #region Private Variables
    private Dictionary<int, CommandBase> messageCommandDict = new Dictionary<int, CommandBase>();
    private Queue<IMessage> commandQueue = new Queue<IMessage>();
    #endregion Private Variables
}
