/*
 * Message payload classes for the protobuf-net wire format. They come in Request_ and Response_
 * pairs covering accounts, server selection, game entry, scripted commands and stamina. Only
 * members marked ProtoMember are encoded, and each is identified on the wire by its number rather
 * than its name. Response types also declare msgID and errorCode without ProtoMember, so those two
 * values are never part of the encoded payload. Every class is also marked Serializable, so
 * PackageBuilder's BinaryFormatter path accepts them too.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

#region 账户相关
/// <summary>
/// Field numbers, not names, identify values on the wire, so renumbering a member breaks
/// compatibility with the peer that reads it.
/// </summary>
[Serializable]
[ProtoContract]
public class Request_Register
{
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
    /// <summary>
    /// 密码
    /// </summary>
    [ProtoMember(2)]
    public string password;
}
[Serializable]
[ProtoContract]
public class Response_Register
{
    /// <summary>
    /// Without ProtoMember these two are neither written nor read by protobuf; after Decode they
    /// stay 0 unless assigned afterwards.
    /// </summary>
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
    /// <summary>
    /// 密码
    /// </summary>
    [ProtoMember(2)]
    public string password;
    /// <summary>
    /// SDK验证的token
    /// </summary>
    [ProtoMember(3)]
    public string SDKToken;
}

/// <summary>
/// A single string field, so the encoded message is just field 1 holding the name.
/// </summary>
[Serializable]
[ProtoContract]
public class Request_Naming
{
    /// <summary>
    /// 名字
    /// </summary>
    [ProtoMember(1)]
    public string name;
}
[Serializable]
[ProtoContract]
public class Response_Naming
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 名字
    /// </summary>
    [ProtoMember(1)]
    public string name;
}

[Serializable]
[ProtoContract]
public class Request_VisitorLogin
{
    [ProtoMember(1)]
    public string deviceID;
}
[Serializable]
[ProtoContract]
public class Response_VisitorLogin
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 游戏内的ID
    /// </summary>
    [ProtoMember(1)]
    public string deviceID;
    /// <summary>
    /// 游戏SDKToken
    /// </summary>
    [ProtoMember(2)]
    public string SDKToken;
}

[Serializable]
[ProtoContract]
public class Request_Login
{
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
    /// <summary>
    /// 密码
    /// </summary>
    [ProtoMember(2)]
    public string password;
}
[Serializable]
[ProtoContract]
public class Response_Login
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
    /// <summary>
    /// 密码
    /// </summary>
    [ProtoMember(2)]
    public string password;
    /// <summary>
    /// 游戏SDKToken
    /// </summary>
    [ProtoMember(3)]
    public string SDKToken;
}

[Serializable]
[ProtoContract]
public class Request_Logout
{
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
}
[Serializable]
[ProtoContract]
public class Response_Logout
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 账号
    /// </summary>
    [ProtoMember(1)]
    public string account;
}
#endregion 账户相关

#region 选服相关
/// <summary>
/// Same field layout as Request_ServerList, so the encoded bytes alone cannot tell the two requests
/// apart.
/// </summary>
[Serializable]
[ProtoContract]
public class Request_SystemNotice
{
    /// <summary>
    /// 项目ID
    /// </summary>
    [ProtoMember(1)]
    public uint projectID;
    /// <summary>
    /// 版本号
    /// </summary>
    [ProtoMember(2)]
    public uint version;
}
[Serializable]
[ProtoContract]
public class Response_SystemNotice
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 公告列表
    /// </summary>
    [ProtoMember(1)]
    public List<NoticeData> noticeDatas;
}
[Serializable]
[ProtoContract]
public class Request_ServerList
{
    /// <summary>
    /// 项目ID
    /// </summary>
    [ProtoMember(1)]
    public uint projectID;
    /// <summary>
    /// 版本号
    /// </summary>
    [ProtoMember(2)]
    public uint version;
}
[Serializable]
[ProtoContract]
public class Response_ServerList
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 列表
    /// </summary>
    [ProtoMember(1)]
    public List<ServerData> serverDatas;
}

[Serializable]
[ProtoContract]
public class Request_ServerRole
{
    /// <summary>
    /// 登陆的凭证
    /// </summary>
    [ProtoMember(1)]
    public string SDKToken;
    /// <summary>
    /// Platform and server IDs follow the token as fields 2 and 3.
    /// </summary>
    [ProtoMember(2)]
    public uint platformID;
    [ProtoMember(3)]
    public uint serverID;
}
[Serializable]
[ProtoContract]
public class Response_ServerRole
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 进入游戏的凭证
    /// </summary>
    [ProtoMember(1)]
    public string GameToken;
    /// <summary>
    /// 服务器给的标记，客户端要根据该标记返回该界面做什么
    /// </summary>
    [ProtoMember(2)]
    public uint flag;
}

[Serializable]
[ProtoContract]
public class Request_ChangeServer
{
    /// <summary>
    /// 服务器ID
    /// </summary>
    [ProtoMember(1)]
    public uint serverID;
}
/// <summary>
/// Declares no ProtoMember fields, so protobuf-net encodes it to zero bytes; only msgID and
/// errorCode, set outside protobuf, carry anything.
/// </summary>
[Serializable]
[ProtoContract]
public class Response_ChangeServer
{
    public uint msgID;
    public uint errorCode;
}
#endregion 选服相关

#region 游戏相关
[Serializable]
[ProtoContract]
public class Request_GameEnter
{
    /// <summary>
    /// 登陆的凭证
    /// </summary>
    [ProtoMember(1)]
    public string GameToken;
}
[Serializable]
[ProtoContract]
public class Response_GameEnter
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 游戏角色信息
    /// </summary>
    [ProtoMember(1)]
    public UserData user;
}

[Serializable]
[ProtoContract]
public class Request_CreateRole
{
    /// <summary>
    /// 登陆的凭证
    /// </summary>
    [ProtoMember(1)]
    public string GameToken;
    /// <summary>
    /// 领主名字
    /// </summary>
    [ProtoMember(2)]
    public string name;
    /// <summary>
    /// 阵营
    /// </summary>
    [ProtoMember(3)]
    public int camp;
    /// <summary>
    /// protobuf-net writes the dictionary as repeated key/value entries under field 4.
    /// </summary>
    [ProtoMember(4)]
    public Dictionary<int,int> attribute;
}
[Serializable]
[ProtoContract]
public class Response_CreateRole
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 游戏角色信息
    /// </summary>
    [ProtoMember(1)]
    public UserData user;
}

[Serializable]
[ProtoContract]
public class Request_GameLeave
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    [ProtoMember(1)]
    public string ID;
    /// <summary>
    /// 服务器ID
    /// </summary>
    [ProtoMember(2)]
    public uint serverID;
}
[Serializable]
[ProtoContract]
public class Response_GameLeave
{
    public uint msgID;
    public uint errorCode;
}
#endregion

#region 指令相关
[Serializable]
[ProtoContract]
public class Request_CommandStart
{
    /// <summary>
    /// 指令ID   为编剧给的指令唯一编号
    /// </summary>
    [ProtoMember(1)]
    public uint commandID;
}
[Serializable]
[ProtoContract]
public class Response_CommandStart
{
    public uint msgID;
    public uint errorCode;
    [ProtoMember(1)]
    public uint commandID;
    /// <summary>
    /// Field 5 skips numbers 2 to 4. Numbers only have to match the peer's schema and do not need
    /// to be contiguous.
    /// </summary>
    [ProtoMember(5)]
    public uint ticker;  //结束的剩余时间戳
}

[Serializable]
[ProtoContract]
public class Request_CommandEnd
{
    /// <summary>
    /// 指令ID
    /// </summary>
    [ProtoMember(1)]
    public uint commandID;
    /// <summary>
    /// Because Encode turns UseImplicitZeroDefaults off, a value of 0 here is still written to the
    /// wire.
    /// </summary>
    [ProtoMember(6)]
    public uint fast;  //表示是否速战过来的指令结束    0不是     1是
}
[Serializable]
[ProtoContract]
public class Response_CommandEnd
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 指令ID
    /// </summary>
    [ProtoMember(1)]
    public uint commandID;
    /// <summary>
    /// 奖励列表
    /// </summary>
    [ProtoMember(2)]
    public List<PropData> reward;
    [ProtoMember(5)]
    public uint ticker;  //结束的剩余时间戳
    /// <summary>
    /// Uses the same field number 6 as the request's fast field, so both sides carry the flag in
    /// matching positions.
    /// </summary>
    [ProtoMember(6)]
    public uint fast;  //表示是否速战过来的指令结束    0不是     1是
}
#endregion 指令

#region 体力相关
/// <summary>
/// Empty request: the message type alone names the action, and it encodes to zero bytes.
/// </summary>
[Serializable]
[ProtoContract]
public class Request_PhysicalReward
{
}
[Serializable]
[ProtoContract]
public class Response_PhysicalReward
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 体力数量
    /// </summary>
    [ProtoMember(1)]
    public PropData physical;
    /// <summary>
    /// Field 2 sits next to the PropData in field 1, which protobuf-net encodes as a nested
    /// message.
    /// </summary>
    [ProtoMember(2)]
    public uint physicalRewardTime;       //领取体力的时间戳
}

[Serializable]
[ProtoContract]
public class Request_PhysicalBuy
{
}
[Serializable]
[ProtoContract]
public class Response_PhysicalBuy
{
    public uint msgID;
    public uint errorCode;
    /// <summary>
    /// 获得的道具 和 完美体回复
    /// </summary>
    [ProtoMember(1)]
    public List<PropData> reward;
}

/// <summary>
/// Carries only the event ID; no response type for it appears among these classes.
/// </summary>
[Serializable]
[ProtoContract]
public class Request_PhysicalEventStart
{
    /// <summary>
    /// 事件ID
    /// </summary>
    [ProtoMember(1)]
    public uint eventID;
}
#endregion 体力
