///基本消息类
///消息ID：消息的唯一标识
///消息所携带的参数
///消息类型（区分同名的不同消息类型）
using UnityEngine;

/// <summary>
/// CommandManager routes by messageId, and each command casts userdata to its own payload type.
/// </summary>
public interface IMessage
{
    int messageId { get; set; }          
    object userdata { get; set; }     
    int messageType { get; set; }            
}
