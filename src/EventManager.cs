/*
 * Declares the handler delegate for IMessage callbacks and an EventManager whose static
 * constructor creates the shared instance list; the other two fields start as null.
 */
using System.Collections.Generic;

/// <summary>
/// 消息处理器
/// </summary>
/// <param name="message"></param>
public delegate void handler(IMessage message);

public class EventManager
{
    private Dictionary<int, List<handler>> _subscriberMaper;    //消息队列，<消息类型， 消息处理函数>
    private static List<EventManager> _instances;
    private static List<EventManager> _deleteInstances;

    static EventManager()
    {
        _instances = new List<EventManager>();
    }
}
