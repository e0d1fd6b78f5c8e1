///具体消息类
///消息ID：消息的唯一标识
///消息所携带的参数
///消息类型（区分同名的不同消息类型）
using UnityEngine;

/// <summary>
/// Plain IMessage that stores its three values in private fields with no checks; the constructor
/// and setters accept any id, payload or type.
/// </summary>
public class NetMessage : IMessage
{
    public NetMessage(int messageId, object userdata, int messageType)
    {
        this.messageId = messageId;
        this.userdata = userdata;
        this.messageType = messageType;
    }

    #region Interface For Ientity

    /// <summary>
    /// CommandManager reads messageId only when it dequeues the message, so changing it after
    /// DispatchMessage changes which command runs.
    /// </summary>
    public int messageId
    {
        get
        {
            return this._messageId;
        }

        set
        {
            this._messageId = value;
        }
    }

    /// <summary>
    /// Each command casts this to its own payload type, so the sender must match the command
    /// registered for the id.
    /// </summary>
    public object userdata
    {
        get
        {
            return this._userdata;
        }

        set
        {
            this._userdata = value;
        }
    }

    public int messageType
    {
        get
        {
            return this._messageType;
        }

        set
        {
            this._messageType = value;
        }
    }
    #endregion Interface for Ientity

    #region Private Variables
    /// <summary>
    /// 消息ID：消息的唯一标识
    /// </summary>
    private int _messageId;
    /// <summary>
    /// 消息所携带的参数
    /// </summary>
    private object _userdata;
    /// <summary>
    /// 消息类型（区分同名的不同消息类型）
    /// </summary>
    private int _messageType;
    #endregion Private Variables
}
