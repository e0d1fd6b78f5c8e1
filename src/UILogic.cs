using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面.
/// </summary>
public class UILogic
{
    /// <summary>
    /// Set to the last object whose Init ran. Other code reaches the singleton through it, and
    /// Response_DayChange calls its own left-amount request through it as well.
    /// </summary>
    public static UILogic Instance;

    /// <summary>
    /// One list shared by every response handler. Each handler clears and refills it, and the
    /// callback receives this same object, so a callback that keeps the reference sees its contents
    /// replaced by the next reply and must copy out what it needs. The list stays null until Init
    /// runs, so a handler called before Init fails at Clear.
    /// </summary>
    private ArrayList parameters;

    /// <summary>
    /// Stays null until LoadUserData builds it from user, and Request_Logout sets it back to null.
    /// Handlers that dereference it expect a loaded player.
    /// </summary>
    public PlayerData player;
    // 用户信息.
    private UserData user;
    // 当前请求的类型.
    private int step;
    // 跨天以后数据重新加载的默认时间.
    private int nextStartTicker;
    // 名称和ID,目前留用,将来使用.
    private Dictionary<string, string> userNameToUserID;
    /// <summary>
    /// Counterpart of userNameToUserID. Init seeds both maps with the same 100 pairs.
    /// Response_MessageNew adds a pair to each map only when that map lacks the key.
    /// </summary>
    private Dictionary<string, string> userIDToUserName;

    /// <summary>
    /// Must run before any request or response method, because it creates parameters and both name
    /// maps. Calling it again replaces them, which drops pairs learned from chat, and points
    /// Instance at this object.
    /// </summary>
    public void Init()
    {
        Instance = this;
        parameters = new ArrayList();

        userNameToUserID = new Dictionary<string, string>();
        userIDToUserName = new Dictionary<string, string>();

        // Seeds 100 pairs, with i running from 0 to 99, so "名称7" maps to "7" and back.
        // Dictionary.Add throws on a repeated key, which cannot happen within one pass because
        // each i is distinct.
        for (int i = 0; i < 100; i++)
        {
            userNameToUserID.Add("名称" + i, i.ToString());
            userIDToUserName.Add(i.ToString(), "名称" + i);
        }
    }

    /// <summary>
    /// 获取玩家数据.
    /// </summary>
    public PlayerData GetPlayer()
    {
        // Returns null before LoadUserData runs and after Request_Logout.
        return player;
    }





    // 回调方法.
    private System.UInt32 mSeqID = 1;
    /// <summary>
    /// Maps a sequence ID to the callback that is waiting for its reply. Each Request_ method adds
    /// its entry before sending, and the handler that answers removes it, whether or not the
    /// callback is null. A reply with an unknown msgID only skips the callback. Dictionary.Add
    /// throws if an ID is already present, and the increment after every send keeps IDs from
    /// repeating.
    /// </summary>
    private Dictionary<System.UInt32, CallbackWithArray> mResponseMap = new Dictionary<System.UInt32, CallbackWithArray>();

    /// <summary>
    /// Completes a pending request with nothing but an error code, for cases where no decoded reply
    /// is available, so the callback sees the one-element list [errorCode]. An unknown ID is
    /// ignored, so calling this after the real reply has arrived does nothing.
    /// </summary>
    public void DoCallback(System.UInt32 msgID, int errorCode)
    {
        parameters.Clear();
        parameters.Add(errorCode);
        if (mResponseMap.ContainsKey(msgID))
        {
            // A request may be registered with a null callback, and its entry is still removed
            // below, so finished IDs do not pile up in the map. Every response handler in this
            // file repeats this lookup, invoke and remove sequence.
            if (mResponseMap[msgID] != null)
            {
                mResponseMap[msgID](parameters);
            }
            mResponseMap.Remove(msgID);
        }
    }










    //------------------------------------------平台相关-----------------------------------------
    #region 平台相关

    /// <summary>
    /// 注册.
    /// </summary>
    public void Request_Register(string account, string password, CallbackWithArray callback)
    {
        // The callback is registered before sending, so its entry exists by the time the reply
        // comes in. The same mSeqID is passed to SendRequest and is the key that the reply's msgID
        // is matched against.
        mResponseMap.Add(mSeqID, callback);

        // The local variable has the same name as its type. Inside this method, Request_Register
        // refers to the local, and the login and visitor methods below use the same pattern.
        Request_Register Request_Register = new Request_Register();
        Request_Register.account = account;
        Request_Register.password = password;

        // The account name is recorded on Main before the server answers, so it is set even when
        // registration fails.
        Main.Instance.AcountName = account;
        byte[] code = PackageBuilder.Encode(Request_Register);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_Register, mSeqID, code);

        // mSeqID advances only after sending, so the registered ID and the sent ID are the same
        // number. The next request takes the next value, for example 1 and then 2.
        mSeqID++;
    }
    /// <summary>
    /// On success the callback list is [errorCode, account, SDKToken] and the saved account and
    /// password are overwritten. On failure it is [errorCode] and the settings are left as they
    /// were.
    /// </summary>
    public void Response_Register(Response_Register response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        // The wire value is cast to int and then to GenerError so it can be compared with the
        // enum. The same int is the first element of parameters.
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            Game.Setting.account = response.account;
            Game.Setting.password = response.password;

            parameters.Add(response.account);
            parameters.Add(response.SDKToken);
            Debug.Log("Response_Register: " + response.account);
        }

        // The callback runs before its entry is removed. A callback that starts another request
        // therefore adds a new ID while this one is still present, and because the IDs differ, the
        // two never clash.
        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 登录.
    /// </summary>
    public void Request_Login(string account, string password, CallbackWithArray callback)
    {
        // The logged number is the sequence ID this login is about to use, which is also the msgID
        // its reply will carry.
        Debug.Log("Request_Login: " + mSeqID);
        mResponseMap.Add(mSeqID, callback);

        Request_Login Request_Login = new Request_Login();
        Request_Login.account = account;
        Request_Login.password = password;

        Main.Instance.AcountName = account;
        byte[] code = PackageBuilder.Encode(Request_Login);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_Login, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// Uses the same list layout as Response_Register: [errorCode, account, SDKToken] on success.
    /// On failure Game.Setting keeps the previous account and password.
    /// </summary>
    public void Response_Login(Response_Login response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            Game.Setting.account = response.account;
            Game.Setting.password = response.password;

            parameters.Add(response.account);
            parameters.Add(response.SDKToken);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 游客登录.
    /// </summary>
    public void Request_VisitorLogin(string deviceID, CallbackWithArray callback)
    {
        // Unlike the account login paths, this one does not touch Main.Instance.AcountName.
        mResponseMap.Add(mSeqID, callback);

        Request_VisitorLogin Request_VisitorLogin = new Request_VisitorLogin();
        Request_VisitorLogin.deviceID = deviceID;

        byte[] code = PackageBuilder.Encode(Request_VisitorLogin);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_VisitorLogin, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// 游客登录返回.
    /// </summary>
    public void Response_VisitorLogin(Response_VisitorLogin response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        // On success the callback gets [errorCode, deviceID, SDKToken]. Nothing is stored locally.
        if (errorCode == GenerError.OK)
        {
            parameters.Add(response.deviceID);
            parameters.Add(response.SDKToken);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 登出.
    /// </summary>
    public void Request_Logout(string account)
    {
        Debug.Log("Request_Logout: " + account);
        // With a null or empty account no logout packet is sent and mSeqID stays put, but player
        // is still cleared below. No callback is registered, and Response_Logout has an empty
        // body, so the reply is not acted on.
        if (!string.IsNullOrEmpty(account))
        {
            Request_Logout Request_Logout = new Request_Logout();
            Request_Logout.account = account;
            Main.Instance.AcountName = "";
            byte[] code = PackageBuilder.Encode(Request_Logout);
            MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_Logout, mSeqID, code);

            mSeqID++;
        }

        // player is cleared in every case, so GetPlayer returns null from here on, and handlers
        // that dereference player must not run before the next LoadUserData.
        player = null;
    }
    /// <summary>
    /// 登出返回.
    /// </summary>
    public void Response_Logout(Response_Logout response)
    {
    }

    /// <summary>
    /// 获取系统公告.
    /// </summary>
    public void Request_SystemNotice(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_SystemNotice Request_SystemNotice = new Request_SystemNotice();
        // projectID and version are fixed values sent with every notice request.
        // Request_ServerList sends the same pair.
        Request_SystemNotice.projectID = 3;
        Request_SystemNotice.version = 1;

        byte[] code = PackageBuilder.Encode(Request_SystemNotice);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_SystemNotice, mSeqID, code);

        mSeqID++;
    }
    public void Response_SystemNotice(Response_SystemNotice response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, noticeDatas], with the data passed on as received.
            parameters.Add(response.noticeDatas);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 获取区服列表.
    /// </summary>
    public void Request_ServerList(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ServerList Request_ServerList = new Request_ServerList();
        Request_ServerList.projectID = 3;
        Request_ServerList.version = 1;

        byte[] code = PackageBuilder.Encode(Request_ServerList);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_ServerList, mSeqID, code);

        mSeqID++;
    }
    public void Response_ServerList(Response_ServerList response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, serverDatas].
            parameters.Add(response.serverDatas);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 获取角色列表.
    /// </summary>
    /// <param name="SDKToken">SDKToken, 表明身份</param>
    /// <param name="serverID">服务器ID.</param>
    public void Request_ServerRole(string SDKToken, int serverID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ServerRole request = new Request_ServerRole();
        request.SDKToken = SDKToken;
        // The cast reinterprets the int's bits, so a negative serverID such as -1 becomes
        // 4294967295 instead of raising an error. Other int-to-uint casts in this file behave the
        // same way.
        request.serverID = (UInt32)serverID;

        byte[] code = PackageBuilder.Encode(request);
        // Role listing goes to the game module, while the requests above it go to the login
        // module.
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ServerRole, mSeqID, code);

        mSeqID++;
    }
    public void Response_ServerRole(Response_ServerRole response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, GameToken, flag]. The token is the value that
            // Request_CreateRole and Request_GameEnter take.
            parameters.Add(response.GameToken);
            parameters.Add(response.flag);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 创建角色.
    /// </summary>
    /// <param name="GameToken">游戏服务器给客户端发的唯一标识.</param>
    /// <param name="name">玩家名.</param>
    /// <param name="camp">玩家阵营.</param>
    /// <param name="terrians">天赋.</param>
    public void Request_CreateRole(string GameToken, string name, int camp, List<int> terrians, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CreateRole request = new Request_CreateRole();
        request.GameToken = GameToken;
        request.name = name;
        request.camp = camp;
        request.attribute = new Dictionary<int, int>();
        // All five flags are always sent, as 1 when their index appears in terrians and 0
        // otherwise. Indexes map as 0 Wood, 1 Water, 2 Fire, 3 Metal and 4 Earth, so terrians {0,
        // 2} yields Wood=1 and Fire=1 with the other three at 0. Duplicates and values outside 0
        // to 4 have no effect.
        request.attribute.Add((int)UserAttribute.TerrianFlagMetal, terrians.Contains(3) == true ? 1 : 0);
        request.attribute.Add((int)UserAttribute.TerrianFlagWood, terrians.Contains(0) == true ? 1 : 0);
        request.attribute.Add((int)UserAttribute.TerrianFlagWater, terrians.Contains(1) == true ? 1 : 0);
        request.attribute.Add((int)UserAttribute.TerrianFlagEarth, terrians.Contains(4) == true ? 1 : 0);
        request.attribute.Add((int)UserAttribute.TerrianFlagFire, terrians.Contains(2) == true ? 1 : 0);


        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_CreateRole, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// On success the new user is stored and the follow-up data chain starts before the caller's
    /// callback runs. That callback therefore receives [errorCode] while the chain is still in
    /// flight, and the scene load happens later, in LoadUserData.
    /// </summary>
    public void Response_CreateRole(Response_CreateRole response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            user = response.user;
            // Passing null resets the step counter and starts the chain with the mail list.
            Request_OtherData(null);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 进入游戏.
    /// </summary>
    public void Request_GameEnter(string GameToken, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GameEnter request = new Request_GameEnter();
        request.GameToken = GameToken;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GameEnter, mSeqID, code);

        mSeqID++;
    }
    public void Response_GameEnter(Response_GameEnter response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // Works like Response_CreateRole: user is replaced and the chain restarts, while the
            // callback receives only [errorCode].
            user = response.user;
            Request_OtherData(null);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 请求其他用户数据.
    /// </summary>
    public void Request_OtherData(ArrayList parameters)
    {
        // Drives a fixed sequence by passing itself as the callback of each request. When called
        // with null, it sets step to 0 and requests the mail list. Each reply then calls it with
        // the shared, non-null parameters list, and step increments before the null test. The
        // error code in that list is never read, so every step advances whatever the server
        // answered. The parameter's name hides the field of the same name.
        step++;
        if (parameters == null)
        {
            step = 0;
            Request_MailList(Request_OtherData);
            return;
        }
        // Example: the mail reply makes step 1 and sends the battle request, and the battle reply
        // makes step 2 and sends the shop request. The shop reply makes step 3, which falls
        // through to the task request.
        if (step == 1)
        {
            Request_BattleData(Request_OtherData);
            return;
        }
        if (step == 2)
        {
            Request_ShopData(Request_OtherData);
            return;
        }
        // Each successful reply in the chain writes its list into user before calling back. By the
        // time LoadUserData runs, Response_TaskData has stored the tasks after the mail, battle
        // and shop lists.
        Request_TaskData(LoadUserData);
    }

    /// <summary>
    /// 读取用户数据.
    /// </summary>
    public void LoadUserData(ArrayList arrayList)
    {
        // Builds a fresh PlayerData from user, so state held on the previous player object is
        // discarded, and the argument is ignored. The same new object is then given to GameLogic,
        // MainLogic and the activity module.
        player = new PlayerData();
        player.LoadData(user);

        GameLogic.Instance.SetPlayer(player);
        MainLogic.Instance.SetPlayer(player);
        Main.Activity.Init(player);

        // The scene load comes last, after every holder of the player has received the new object.
        Main.Instance.LoadScene("Game");
    }
    #endregion

    #region 玩家相关

    /// <summary>
    /// 玩家改名.
    /// </summary>
    public void Request_Naming(string name, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_Naming request = new Request_Naming();
        request.name = name;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_Naming, mSeqID, code);

        mSeqID++;
    }
    public void Response_Naming(Response_Naming response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, name]. This handler does not change any stored
            // player name.
            parameters.Add(response.name);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    //------------------------------------------一般逻辑-----------------------------------------
    #region 功能相关

    /// <summary>
    /// 刷新为初始时间.
    /// </summary>
    public void Request_TimeReset(int resetID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_TimeReset request = new Request_TimeReset();
        request.resetID = (UInt32)resetID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TimeReset, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// Whatever reset ID comes back, the callback receives only [errorCode].
    /// </summary>
    public void Response_TimeReset(Response_TimeReset response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            ResetSystemType resetID = (ResetSystemType)(int)response.resetID;
            if (resetID == ResetSystemType.TimeProceeding)
            {
                
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 测试报文.
    /// </summary>
    public void Request_Test()
    {
        // Sends a two-entry dictionary under the login module without registering a callback, so
        // nothing in mResponseMap waits for it. mSeqID still advances, and that number never
        // appears as a key in the map.
        Request_Test request = new Request_Test();
        request.dict = new Dictionary<uint, uint>();
        request.dict.Add(1, 100);
        request.dict.Add(2, 200);
        
        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Login, Command_Login.Request_Test, mSeqID, code);

        mSeqID++;
    }
    #endregion



    #region 天赋相关

    /// <summary>
    /// 天赋树修改.
    /// </summary>
    /// <param name="terrians">天赋ID集合.</param>
    public void Request_TerrianChange(List<int> terrians, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_TerrianChange request = new Request_TerrianChange();
        request.terrians = new Dictionary<int, int>();
        // Uses the same five-flag mapping as Request_CreateRole: index 3 Metal, 0 Wood, 1 Water, 4
        // Earth and 2 Fire, each sent as 1 or 0.
        request.terrians.Add((int)UserAttribute.TerrianFlagMetal, terrians.Contains(3) == true ? 1 : 0);
        request.terrians.Add((int)UserAttribute.TerrianFlagWood, terrians.Contains(0) == true ? 1 : 0);
        request.terrians.Add((int)UserAttribute.TerrianFlagWater, terrians.Contains(1) == true ? 1 : 0);
        request.terrians.Add((int)UserAttribute.TerrianFlagEarth, terrians.Contains(4) == true ? 1 : 0);
        request.terrians.Add((int)UserAttribute.TerrianFlagFire, terrians.Contains(2) == true ? 1 : 0);

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TerrianChange, mSeqID, code);

        mSeqID++;
    }
    public void Response_TerrianChange(Response_TerrianChange response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // The local set is rebuilt from the server's answer, not from the request. Only
                // flags whose value is exactly 1 are kept, so {Wood:1, Water:0, Fire:1} leaves
                // Wood and Fire.
                player.terrians.Clear();
                foreach (int flag in response.terrians.Keys)
                {
                    if (response.terrians[flag] == 1)
                        player.terrians.Add(flag);
                }

                // check holds PropReward's return value, or false when no reward came, and it is
                // the last element of the success list [errorCode, check]. Many reward handlers
                // below follow the same pattern and end their list with this value.
                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);
                break;
            // Non-OK codes, whether or not they are listed here, leave local state untouched and
            // the list as [errorCode]. The same holds for the other switch-based handlers.
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    #endregion



    #region 事件相关

    /// <summary>
    /// 产出.
    /// </summary>
    /// <param name="eventID">事件ID.</param>
    public void Request_PropCreate(int eventID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        // The event ID travels in the commandID field of a Request_CommandStart. Only the command
        // code tells this request apart from other requests that use the same body type.
        request.commandID = (UInt32)eventID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropCreate, mSeqID, code);

        mSeqID++;
    }
    public void Response_PropCreate(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // State is stored under the event config's positionID rather than under the event ID,
            // with the event ID passed as the third argument. The success list is [errorCode,
            // commandID, check].
            EventConfig config = Game.Data.GetEventConfig((int)response.commandID);
            player.EventUpdate(config.positionID, (int)response.ticker, config.eventID, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 奖励.
    /// </summary>
    /// <param name="eventID">事件ID.</param>
    /// <param name="fast">快速完成:1.快速.</param>
    public void Request_PropReward(int eventID, int fast, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PropReward request = new Request_PropReward();
        request.eventID = (UInt32)eventID;
        request.fast = (UInt32)fast;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropReward, mSeqID, code);

        mSeqID++;
    }
    public void Response_PropReward(Response_PropReward response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.eventID);
            parameters.Add((int)response.fast);

            // TimeWarehouseFull and TimeMineNull receive the current time, from
            // Tools.GetIntTime(Tools.Now()), as the second argument, and every other event
            // receives 0. The success list is [errorCode, eventID, fast, check].
            if (response.eventID == (int)UserAttribute.TimeWarehouseFull || response.eventID == (int)UserAttribute.TimeMineNull)
                player.EventUpdate((int)response.eventID, Tools.GetIntTime(Tools.Now()), 0, 0);
            else
                player.EventUpdate((int)response.eventID, 0, 0, 0);
            

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 回收道具.
    /// </summary>
    /// <param name="propID">道具id.</param>
    /// <param name="propAmount">道具数量.</param>
    public void Request_PropRecycle(int propID, int propAmount, CallbackWithArray callback)
    {
        Debug.Log("Request_PropRecycle: " + propID);

        mResponseMap.Add(mSeqID, callback);

        Request_PropRecycle request = new Request_PropRecycle();
        request.propID = (uint)propID;
        request.propAmount = (uint)propAmount;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropRecycle, mSeqID, code);

        mSeqID++;
    }
    public void Response_PropRecycle(Response_PropRecycle response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, propID, check]. After the reward is applied, a
            // recycled item that is a key in player.equips goes through EquipDelete. Otherwise its
            // config type is checked and only artifacts are removed, so other kinds get no extra
            // cleanup.
            parameters.Add((int)response.propID);

            Debug.Log("Response_PropRecycle: " + response.propID);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);

            // 如果为装备,卸载.
            if (player.equips.ContainsKey((int)response.propID))
            {
                player.EquipDelete((int)response.propID);
            }
            else
            {
                // 如果为神器,设为未装备.
                PropType propType = (PropType)Game.Data.GetPropConfig((int)response.propID).type;
                if (propType == PropType.Artifact)
                {
                    player.ArtifactRemove((int)response.propID);
                }
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 装备穿戴或卸下.
    /// </summary>
    public void Request_EquipmentChange(Dictionary<int, int> dict, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_EquipmentChange request = new Request_EquipmentChange();
        request.equipments = dict;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_EquipmentChange, mSeqID, code);

        mSeqID++;
    }
    public void Response_EquipmentChange(Response_EquipmentChange response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // equipsOn is replaced wholesale by the server's map, so any position missing from the
            // reply ends up empty locally. The callback receives [errorCode].
            player.equipsOn.Clear();
            foreach (int pos in response.equipments.Keys)
            {
                player.equipsOn.Add(pos, response.equipments[pos]);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 邮件相关

    /// <summary>
    /// 获取邮件列表.
    /// </summary>
    public void Request_MailList(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_MailList request = new Request_MailList();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MailList, mSeqID, code);

        mSeqID++;
    }
    public void Response_MailList(Response_MailList response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The mail list is written into user rather than player, because LoadUserData reads it
            // when it builds the player, and this reply is the first step of Request_OtherData.
            // The callback receives [errorCode].
            user.mails = response.mails;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 新邮件通知.
    /// </summary>
    public void Request_MailNew(CallbackWithArray callback)
    {
        // The callback argument is not stored, and Response_MailNew never looks in mResponseMap,
        // so the reply is handled entirely within that handler.
        Request_MailNew request = new Request_MailNew();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MailNew, mSeqID, code);

        mSeqID++;
    }
    public void Response_MailNew(Response_MailNew response)
    {
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // New mail goes to the front of player.mails, which keeps the list newest first. A
            // null mail skips both the insert and the panel update.
            if (response.mail != null)
                player.mails.Insert(0, response.mail);

            // The mail panel is notified only when FindPanel returns it.
            Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Mail);
            if (panel != null && response.mail != null)
            {
                (panel as Panel_Mail).MailNew((int)response.mail.ID);
            }
        }
    }

    /// <summary>
    /// 邮件阅读.
    /// </summary>
    /// <param name="mailID">邮件ID.</param>
    public void Request_MailRead(int mailID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_MailRead request = new Request_MailRead();
        request.ID = (uint)mailID;
        // The mail is marked through MailView before the request is sent, without waiting for the
        // reply. Response_MailRead later sets readed to 1 on the matching entry.
        player.MailView(mailID, true);
        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MailRead, mSeqID, code);

        mSeqID++;
    }

    public void Response_MailRead(Response_MailRead response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // Find returns the first mail with a matching ID, or null, so a mail that is no longer
            // in the list is skipped. The callback receives [errorCode].
            MailData mailData = player.mails.Find
            (
                delegate (MailData _Data)
                {
                    return (_Data.ID == response.ID);
                }
            );
            if (mailData != null)
            {
                mailData.readed = 1;
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 邮件请求领取.
    /// </summary>
    /// <param name="mailID">邮件ID.</param>
    public void Request_MailReward(int mailID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_MailReward request = new Request_MailReward();
        request.ID = (uint)mailID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MailReward, mSeqID, code);

        mSeqID++;
    }
    public void Response_MailReward(Response_MailReward response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, mailID, check]. MailView is called here with false,
            // while reading called it with true.
            parameters.Add((int)response.ID);

            // 更新奖励.
            player.MailView((int)response.ID, false);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 邮件删除.
    /// </summary>
    /// <param name="mailID">邮件ID.</param>
    public void Request_MailDelete(int mailID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_MailDelete request = new Request_MailDelete();
        request.ID = (uint)mailID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MailDelete, mSeqID, code);

        mSeqID++;
    }
    public void Response_MailDelete(Response_MailDelete response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // Only the first match is removed, and the callback receives [errorCode] whether or
            // not a match was found.
            MailData mailData = player.mails.Find
            (
                delegate (MailData _Data)
                {
                    return (_Data.ID == response.ID);
                }
            );
            if (mailData != null)
            {
                player.mails.Remove(mailData);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 无双训练场相关

    /// <summary>
    /// 属性升级.
    /// </summary>
    /// <param name="propID">属性id.</param>
    /// <param name="level">等级.</param>
    public void Request_WZXCLevelUp(int propID, int level, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_WZXCLevelUp request = new Request_WZXCLevelUp();
        request.propID = (uint)propID;
        request.level = (uint)level;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_WZXCLevelUp, mSeqID, code);

        mSeqID++;
    }
    public void Response_WZXCLevelUp(Response_WZXCLevelUp response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            int propID = (int)response.propID;
            // FindIndex returns -1 when the player has no entry for this propID. In that case
            // nothing is updated, but the callback still runs with [errorCode].
            int index = player.wzxcAttribute.FindIndex
            (
                delegate (WZXCAttribute _Data)
                {
                    return (_Data.propID == propID);
                }
            );
            if (index != -1)
            {
                player.wzxcAttribute[index].level = (int)response.level;
                // exp is taken from the returned prop's amount only when a prop was sent.
                // Otherwise the previous exp stays.
                if (response.prop != null)
                    player.wzxcAttribute[index].exp = response.prop.propAmount;
                // addValue is looked up from config at the new level before the total is
                // recalculated, so the recalculation sees the upgraded value. Swapping these two
                // lines would total the old value.
                player.wzxcAttribute[index].addValue = Game.Data.GetWZXCAttributeConfigAddValue(propID, player.wzxcAttribute[index].level);
                player.TotalAddAttributeRecalculate((int)AttributeType.AttributeTypeWzxc);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 体力相关

    /// <summary>
    /// 体力日常奖励.
    /// </summary>
    public void Request_PhysicalReward(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PhysicalReward request = new Request_PhysicalReward();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PhysicalReward, mSeqID, code);

        mSeqID++;
    }
    public void Response_PhysicalReward(Response_PhysicalReward response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The single returned PropData is wrapped in a one-element list because PropReward
            // takes a list, and its return value is not used here. The callback receives
            // [errorCode].
            player.PropReward(new List<PropData> { response.physical });

            player.EventUpdate((int)UserAttribute.TimePhysicalResetTicker, (int)response.physicalRewardTime, 0, 0);

            // After the physical value changes, the main resource bar is refreshed first, then the
            // suburbs and armory panels if they are currently found.
            Panel_Main.Instance.ResourceUpdate((int)UserAttribute.Physical);

            Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Suburbs);
            if (panel != null)
            {
                (panel as Panel_Suburbs).PhysicalUpdate();
            }

            panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Armory);
            if (panel != null)
            {
                (panel as Panel_Armory).PhysicalUpdate();
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 体力购买.
    /// </summary>
    public void Request_PhysicalBuy(CallbackWithArray callback)
    {

        mResponseMap.Add(mSeqID, callback);

        Request_PhysicalBuy request = new Request_PhysicalBuy();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PhysicalBuy, mSeqID, code);

        mSeqID++;
    }
    public void Response_PhysicalBuy(Response_PhysicalBuy response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // 状态改变.
            player.EventUpdate((int)UserAttribute.TimePhysicalBuyTicker, 0, 0, -1);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);

            // The success list is [errorCode, check]. The resource bar is refreshed after the
            // reward has been applied.
            Panel_Main.Instance.ResourceUpdate((int)UserAttribute.Physical);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    public void Request_PhysicalEventStart(int eventID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PhysicalEventStart request = new Request_PhysicalEventStart();
        request.eventID = (uint)eventID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PhysicalEventStart, mSeqID, code);

        mSeqID++;
    }
    public void Response_PhysicalEventStart(Response_PhysicalEventStart response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.eventID);

            // The success list is [errorCode, eventID]. The event's ticker is stored before the
            // returned physical prop is applied.
            player.EventUpdate((int)response.eventID, (int)response.ticker, 0, 0);
            player.PropReward(new List<PropData> { response.physical });

            // The reset ticker moves only when the server sent a nonzero time and the player is
            // not already full. When physicalRewardTime is 0, or the value is full, the existing
            // ticker stays.
            if (response.physicalRewardTime != 0 && player.PhysicalFull() == false)
                player.EventUpdate((int)UserAttribute.TimePhysicalResetTicker, (int)response.physicalRewardTime, 0, 0);

            Panel_Main.Instance.ResourceUpdate((int)UserAttribute.Physical);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    public void Request_PhysicalEventEnd(int eventID, int fast, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PhysicalEventEnd request = new Request_PhysicalEventEnd();
        request.eventID = (uint)eventID;
        request.fast = (uint)fast;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PhysicalEventEnd, mSeqID, code);

        mSeqID++;
    }
    public void Response_PhysicalEventEnd(Response_PhysicalEventEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.eventID);   // 事件ID.

            player.EventUpdate((int)response.eventID, 0, 0, 0);

            // On success the list always holds five elements: [errorCode, eventID, randomID,
            // randomReward, check]. When no random reward came, 0 and null fill the middle two
            // slots so callers can index by position.
            if (response.randomReward != null)
            {
                parameters.Add((int)response.randomID); // 随机事件ID,为0表示随机事件未产生.
                parameters.Add(response.randomReward);
                // The random reward is applied before the main reward.
                player.PropReward(response.randomReward);
            }
            else
            {
                parameters.Add(0);
                parameters.Add(null);
            }

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 事件信息相关

    // 更新事件剩余数量.
    public void Request_LeftAmount(List<int> type, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_LeftAmount request = new Request_LeftAmount();
        request.eventIDs = new List<uint>();
        // The IDs are cast to uint into a new list, so the caller's list object itself is not part
        // of the request.
        for (int i = 0; i < type.Count; i++)
        {
            request.eventIDs.Add((uint)type[i]);
        }

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_LeftAmount, mSeqID, code);

        mSeqID++;
    }
    public void Response_LeftAmount(Response_LeftAmount response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);

        GenerError errorCode = (GenerError)(int)response.errorCode;
        // Both lists must be present. eventIDs[i] is paired with amounts[i], so the reply must
        // carry at least as many amounts as IDs; for example, IDs [5, 9] with amounts [2, 0] set
        // event 5 to 2 and event 9 to 0. The callback receives [errorCode].
        if (errorCode == GenerError.OK
            && response.eventIDs != null
            && response.amounts != null)
        {
            for (int i = 0; i < response.eventIDs.Count; i++)
            {
                player.EventAmount((int)response.eventIDs[i], (int)response.amounts[i]);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 变天了.
    /// </summary>
    public void Response_DayChange(Response_DayChange response)
    {
        Debug.Log("变天了");
        // The ticker is kept in nextStartTicker for LeftAmount, which runs later as the callback
        // of the left-amount request sent below.
        nextStartTicker = response.ticker;
        // Before login player is null, and only the ticker is stored.
        if (player != null)
        {
            // 每天初始化英雄.
            foreach (int key in player.heros.Keys)
            {
                // Every hero's state is set to 0 at the day change. Response_HeroTreate and
                // Response_BattleEnd set the same states at other times.
                player.HeroState(key, 0);
            }

            // 获取事件刷新数量.
            List<int> type = new List<int>();
            // Only events whose maxAmount is above 1 are queried, so single-use events keep their
            // current amounts.
            for (int i = 0; i < player.gameEvents.Count; i++)
            {
                if (player.gameEvents[i].maxAmount > 1)
                    type.Add(player.gameEvents[i].eventID);
            }
            // Calls through Instance rather than this, which is the same object once Init has run
            // on it. The shop and task requests that follow each store their list in user before
            // their reload callback reads it, and the three replies may come back in any order.
            Instance.Request_LeftAmount(type, LeftAmount);


            // 请求商店更新.
            Request_ShopData(ReloadShopData);

            // 请求任务更新.
            Request_TaskData(ReloadTaskData);


            // 每日时间刷新.
            List<int> dayEvent = new List<int>();
            // Each ID in this fixed list, including TimeSignRewardLast, is passed to
            // player.EventNotice right away. These notices do not wait for any of the replies
            // requested above.
            dayEvent.Add(107);
            dayEvent.Add((int)UserAttribute.TimeSignRewardLast);       // 导致签到红点.
            dayEvent.Add(133);
            dayEvent.Add(118);
            dayEvent.Add(117);
            dayEvent.Add(91);
            dayEvent.Add(92);

            for (int i = 0; i < dayEvent.Count; i++)
                player.EventNotice(dayEvent[i]);
        }
    }
    /// <summary>
    /// Runs after Response_LeftAmount has stored the new amounts, and ignores its argument. Of the
    /// events with maxAmount above 1, only TimeAuspiciousEvent and TimeRoyalMission are updated,
    /// with nextStartTicker from the most recent day change.
    /// </summary>
    public void LeftAmount(ArrayList paramesters)
    {
        for (int i = 0; i < player.gameEvents.Count; i++)
        {
            if (player.gameEvents[i].maxAmount > 1)
            {
                UserAttribute type = (UserAttribute)player.gameEvents[i].eventID;
                if (type == UserAttribute.TimeAuspiciousEvent || type == UserAttribute.TimeRoyalMission)
                {
                    player.EventUpdate(player.gameEvents[i].eventID, nextStartTicker, 0, 0);
                }

            }
        }
    }






    /// <summary>
    /// Callback of the shop request sent at a day change. On success Response_ShopData has already
    /// replaced user.shops, and on failure the previous list stays and is reloaded. The second
    /// argument is always a new, empty dictionary.
    /// </summary>
    public void ReloadShopData(ArrayList parameters)
    {
        player.LoadShopData(user.shops, new Dictionary<int, int>());
    }
    /// <summary>
    /// Reloads the tasks the same way from user.tasks, then refreshes the two task-success
    /// attribute types.
    /// </summary>
    public void ReloadTaskData(ArrayList parameters)
    {
        player.LoadTaskData(user.tasks, new Dictionary<int, int>());
        player.OtherUpdate((int)AttributeType.AttributeTypeSuccessTask);
        player.OtherUpdate((int)AttributeType.AttributeTypeSuccessMainTask);
    }

    /// <summary>
    /// 变月了.
    /// </summary>
    public void Response_MonthChange(Response_MonthChange response)
    {
        // Applies the month's reward props when a player exists. No callback is involved, and
        // before login nothing happens.
        Debug.Log("月天了");

        if (player != null)
        {
            if (response.prop != null)
                player.PropReward(response.prop);
        }
    }



    /// <summary>
    /// 领取签到奖励.
    /// </summary>
    public void Request_SignReward(int days, int type, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_SignReward request = new Request_SignReward();
        request.days = days;
        request.type = type;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_SignReward, mSeqID, code);

        mSeqID++;
    }
    public void Response_SignReward(Response_SignReward response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add(response.days);
            parameters.Add(response.type);

            // Type 1 stores the sign ticker and day count, type 2 sets signMouth to 1, and any
            // other type only applies the reward. The success list is [errorCode, days, type,
            // check].
            if (response.type == 1)
            {
                // 更新状态.
                player.EventUpdate((int)UserAttribute.TimeSignRewardLast, response.ticker, 0, 0);
                player.signDays = response.days;
            }
            else if (response.type == 2)
            {
                // 更新状态.
                player.signMouth = 1;
            }

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 领取福利金币.
    /// </summary>
    public void Request_SalaryReward(int commandID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        // The salary reward reuses a Request_CommandEnd body and carries the ID in commandID.
        Request_CommandEnd request = new Request_CommandEnd();
        request.commandID = (uint)commandID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_SalaryReward, mSeqID, code);

        mSeqID++;
    }
    public void Response_SalaryReward(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // The success list is [errorCode, commandID, check]. Here the command's own ID is the
            // event key, unlike Response_CommandStart, which keys by the config's positionID, and
            // the physical resource bar is refreshed at the end.
            player.EventUpdate((int)response.commandID, (int)response.ticker, 0, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);

            Panel_Main.Instance.ResourceUpdate((int)UserAttribute.Physical);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 官府探寻相关

    /// <summary>
    /// 发起官府探寻.
    /// </summary>
    public void Request_DiscoverStart(int discoverID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)discoverID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_DiscoverStart, mSeqID, code);

        mSeqID++;
    }
    public void Response_DiscoverStart(Response_CommandStart response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, commandID]. The discover ID itself is the event key,
            // and the reply's ticker is stored under it.
            parameters.Add((int)response.commandID);

            player.EventUpdate((int)response.commandID, (int)response.ticker, 0, 0);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 完成官府探寻.
    /// </summary>
    public void Request_DiscoverEnd(int discoverID, int fast, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandEnd request = new Request_CommandEnd();
        request.commandID = (uint)discoverID;
        request.fast = (uint)fast;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_DiscoverEnd, mSeqID, code);

        mSeqID++;
    }
    public void Response_DiscoverEnd(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // Ending passes 0 for the time and -1 as the last argument, the same values
            // Response_ProceedingEnd uses. The success list is [errorCode, commandID, check].
            player.EventUpdate((int)response.commandID, 0, 0, -1);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    #endregion



    #region 内政事件相关

    /// <summary>
    /// 发起内政事件.
    /// </summary>
    public void Request_CommandStart(int commandID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)commandID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_CommandStart, mSeqID, code);

        mSeqID++;
    }
    public void Response_CommandStart(Response_CommandStart response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The event state is keyed by the config's positionID, with the command ID passed as
            // the third argument, and Response_CommandEnd clears that same position. The callback
            // receives [errorCode].
            EventConfig config = Game.Data.GetEventConfig((int)response.commandID);
            player.EventUpdate(config.positionID, (int)response.ticker, (int)response.commandID, 0);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 完成内政事件.
    /// </summary>
    public void Request_CommandEnd(int commandID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandEnd request = new Request_CommandEnd();
        request.commandID = (uint)commandID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_CommandEnd, mSeqID, code);

        mSeqID++;
    }
    public void Response_CommandEnd(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // Passing zeros clears the position's entry, and the success list is [errorCode,
            // commandID, check].
            EventConfig config = Game.Data.GetEventConfig((int)response.commandID);
            player.EventUpdate(config.positionID, 0, 0, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 情报相关

    /// <summary>
    /// 发起情报事件.
    /// </summary>
    /// <param name="eventID">事件ID.</param>
    public void Request_ProceedingStart(int eventID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)eventID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ProceedingStart, mSeqID, code);

        mSeqID++;
    }
    public void Response_ProceedingStart(Response_CommandStart response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // Stored directly under the event ID, not a position, and the callback receives only
            // [errorCode].
            player.EventUpdate((int)response.commandID, (int)response.ticker, 0, 0);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 完成情报事件.
    /// </summary>
    /// <param name="eventID">事件ID.</param>
    public void Request_ProceedingEnd(int eventID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        // The end request is encoded from a Request_CommandStart object, the same body used to
        // start the event, and only the command code differs.
        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)eventID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ProceedingEnd, mSeqID, code);

        mSeqID++;
    }
    public void Response_ProceedingEnd(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            player.EventUpdate((int)response.commandID, 0, 0, -1);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 兵马相关

    /// <summary>
    /// 士兵雇佣.
    /// </summary>
    public void Request_SoldierEmploye(int employID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)employID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_SoldierEmploye, mSeqID, code);

        mSeqID++;
    }
    public void Response_SoldierEmploye(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // The reply's ticker is stored under the command ID and then the reward is applied.
            // The success list is [errorCode, commandID, check].
            player.EventUpdate((int)response.commandID, (int)response.ticker, 0, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 士兵训练.
    /// </summary>
    public void Request_SoldierTraining(int trainID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)trainID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_SoldierTraining, mSeqID, code);

        mSeqID++;
    }
    public void Response_SoldierTraining(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // Training is handled exactly as Response_SoldierEmploye handles hiring.
            player.EventUpdate((int)response.commandID, (int)response.ticker, 0, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 师门相关

    /// <summary>
    /// 查找师门.
    /// </summary>
    /// <param name="operater">操作ID.</param>
    /// <param name="guildID">师门ID.</param>
    /// <param name="guildName">师门名称.</param>
    public void Request_GuildSearch(int operater, string guildID, string guildName, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GuildSearch request = new Request_GuildSearch();
        request.guildName = guildName;
        request.guildID = guildID;
        request.operaterID = operater;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GuildSearch, mSeqID, code);

        mSeqID++;
    }
    public void Response_GuildSearch(Response_GuildSearch response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, operaterID, guild, guilds], with the single guild
            // and the guild list passed on as received.
            parameters.Add(response.operaterID);
            parameters.Add(response.guild);
            parameters.Add(response.guilds);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 创建师门.
    /// </summary>
    public void Request_GuildCreate(int operater, string guildName, string guildNotice, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GuildCreate request = new Request_GuildCreate();
        request.operaterID = operater;
        request.guildName = guildName;
        request.guildNotice = guildNotice;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GuildCreate, mSeqID, code);

        mSeqID++;
    }
    public void Response_GuildCreate(Response_GuildCreate response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add(response.guild);

            // guildID is set only when a guild object came back. On success the callback receives
            // [errorCode, guild], and guild may be null.
            if (response.guild != null)
                player.guildID = response.guild.ID;

            if (response.reward != null)
                player.PropReward(response.reward);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 加入师门.
    /// </summary>
    public void Request_GuildJoin(int operater, string guildID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GuildJoin request = new Request_GuildJoin();
        request.operaterID = operater;
        request.guildID = guildID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GuildJoin, mSeqID, code);

        mSeqID++;
    }
    public void Response_GuildJoin(Response_GuildJoin response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // Joining stores the guild ID from the reply, and the callback receives [errorCode].
            player.guildID = response.guildID;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 公告刷新.
    /// </summary>
    public void Request_GuildNotice(int operater, string guildNotice, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GuildNotice request = new Request_GuildNotice();
        request.operaterID = operater;
        request.guildNotice = guildNotice;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GuildNotice, mSeqID, code);

        mSeqID++;
    }
    public void Response_GuildNotice(Response_GuildNotice response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The success list is [errorCode, guildNotice]. The reward is applied, but its result
            // is not reported.
            parameters.Add(response.guildNotice);

            if (response.reward != null)
                player.PropReward(response.reward);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// Server push with no callback. Kick-out, dissolve and dispose operations clear the player's
    /// guild ID and, if the guild panel is found, call its ButtonClicked(1). Other operations are
    /// ignored.
    /// </summary>
    public void Response_GuildCast(Response_GuildCast response)
    {
        GuildOperater operater = (GuildOperater)response.operaterID;
        if (operater == GuildOperater.GuildKickOut ||
            operater == GuildOperater.GuildDissolve ||
            operater == GuildOperater.GuildDispose)
        {
            player.guildID = "";

            // 刷新界面.
            Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Guild);
            if (panel != null)
            {
                (panel as Panel_Guild).ButtonClicked(1);
            }
        }
    }

    /// <summary>
    /// 师门操作.
    /// </summary>
    public void Request_GuildOperater(int operater, string targetID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_GuildOperater request = new Request_GuildOperater();
        request.operaterID = operater;
        request.targetID = targetID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GuildOperater, mSeqID, code);

        mSeqID++;
    }
    public void Response_GuildOperater(Response_GuildOperater response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add(response.operaterID);
            parameters.Add(response.targetID);

            Debug.Log("Response_GuildOperater: " + (GuildOperater)response.operaterID);
            // Leaving clears the guild ID and stores the reply's ticker under
            // TimeGuildLeaveTicker, while dissolving only clears the ID, and other operations
            // change nothing locally. The success list is [errorCode, operaterID, targetID].
            switch ((GuildOperater)response.operaterID)
            {
                case GuildOperater.GuildLeave:
                    player.guildID = "";
                    player.EventUpdate((int)UserAttribute.TimeGuildLeaveTicker, response.ticker, 0, 0);
                    break;
                case GuildOperater.GuildDissolve:
                    player.guildID = "";
                    break;
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 任务相关

    /// <summary>
    /// 获取任务数据.
    /// </summary>
    public void Request_TaskData(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_TaskData request = new Request_TaskData();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TaskData, mSeqID, code);

        mSeqID++;
    }
    public void Response_TaskData(Response_TaskData response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // The tasks are written into user.tasks. LoadUserData, at the end of the login chain,
            // and ReloadTaskData both read that field after this handler has run.
            user.tasks = response.tasks;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 开始吉凶事件/已存在事件处理时,吉凶随机事件处理固定为108.
    /// </summary>
    public void Request_AuspiciousEvent(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = 108;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_AuspiciousEvent, mSeqID, code);

        mSeqID++;
    }
    public void Response_AuspiciousEvent(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // A commandID of 0 skips the timer and the reward, which leaves the list as
            // [errorCode, 0]. Otherwise the list becomes [errorCode, commandID, reward], and
            // reward may be null.
            if (response.commandID != 0)
            {
                player.EventUpdate((int)UserAttribute.TimeAuspiciousEvent, (int)response.ticker, 0, -1);

                if (response.reward != null)
                    player.PropReward(response.reward);

                parameters.Add(response.reward);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 刷新新御令任务.
    /// </summary>
    public void Request_TaskNew(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_TaskNew request = new Request_TaskNew();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TaskNew, mSeqID, code);

        mSeqID++;
    }
    public void Response_TaskNew(Response_TaskNew response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            // A null task changes nothing. Otherwise the task is added, the royal-mission timer is
            // stamped with the current time and -1, and the task panel is told if found. The
            // callback receives [errorCode].
            if (response.task != null)
            {
                player.TaskNew(response.task);
                player.EventUpdate((int)UserAttribute.TimeRoyalMission, Tools.GetIntTime(Tools.Now()), 0, -1);

                // 新御令任务.
                Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Task);
                if (panel != null)
                    (panel as Panel_Task).NewRoyalMission(response.task.ID);
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 任务开始.
    /// </summary>
    public void Request_TaskStart(int taskID, CallbackWithArray callback)
    {
        Debug.Log("Request_TaskStart: " + taskID);
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();
        request.commandID = (uint)taskID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TaskStart, mSeqID, code);

        mSeqID++;
    }
    public void Response_TaskStart(Response_CommandStart response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // TaskUpdate receives the command code itself to mark the kind of change: here
            // Request_TaskStart with the reply's ticker, and in Response_TaskEnd, Request_TaskEnd
            // with 0. The success list is [errorCode, commandID].
            player.TaskUpdate((int)response.commandID, Command_Game.Request_TaskStart, (int)response.ticker);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 任务完成.
    /// </summary>
    public void Request_TaskEnd(int taskID, int fast, CallbackWithArray callback)
    {
        Debug.Log("Request_TaskEnd: " + taskID + "  " + fast);
        mResponseMap.Add(mSeqID, callback);

        Request_CommandEnd request = new Request_CommandEnd();
        request.commandID = (uint)taskID;
        request.fast = (uint)fast;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_TaskEnd, mSeqID, code);
        mSeqID++;
    }
    public void Response_TaskEnd(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            parameters.Add((int)response.commandID);

            // The success list is [errorCode, commandID, check]. The task entry is updated before
            // the reward is applied.
            player.TaskUpdate((int)response.commandID, Command_Game.Request_TaskEnd, 0);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);
            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 活动相关

    /// <summary>
    /// 活动解锁.
    /// </summary>
    public void Request_ActivityUnlock(List<int> activityIDs, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ActivityUnlock request = new Request_ActivityUnlock();
        // The IDs are copied into a new list, so the caller's list object is not part of the
        // request.
        request.activityIDs = new List<int>();
        for (int i = 0; i < activityIDs.Count; i++)
        {
            request.activityIDs.Add(activityIDs[i]);
        }

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityUnlock, mSeqID, code);

        mSeqID++;
    }
    public void Response_ActivityUnlock(Response_ActivityUnlock response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            List<int> activityIDs = new List<int>();
            // resultCodes[i] belongs to activityIDs[i], and only IDs whose code is OK are passed
            // on. For example, IDs [4, 7] with codes [OK, NOT_EXIST] give [4], and the list is
            // [errorCode, unlockedIDs].
            for (int i = 0; i < response.activityIDs.Count; i++)
            {
                if (response.resultCodes[i] == (uint)GenerError.OK)
                    activityIDs.Add(response.activityIDs[i]);
            }
            parameters.Add(activityIDs);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 参与活动.
    /// </summary>
    public void Request_ActivityJoin(List<int> activityIDs, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ActivityJoin request = new Request_ActivityJoin();
        request.activityIDs = new List<int>();
        for (int i = 0; i < activityIDs.Count; i++)
        {
            request.activityIDs.Add(activityIDs[i]);
        }

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityJoin, mSeqID, code);

        mSeqID++;
    }
    public void Response_ActivityJoin(Response_ActivityJoin response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            if (response.activityIDs != null)
            {
                for (int i = 0; i < response.activityIDs.Count; i++)
                {
                    // Per-activity results are only logged. The joined activities are added to the
                    // player from activitys, and the callback receives [errorCode].
                    Debug.Log("活动参与： " + response.activityIDs[i] + "  " + (GenerError)(int)response.resultCodes[i]);
                }
            }

            // 获得活动.
            if (response.activitys != null)
            {
                for (int i = 0; i < response.activitys.Count; i++)
                {
                    player.NewActivity(response.activitys[i]);
                }
            }
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 活动奖励领取.
    /// </summary>
    public void Request_ActivityReward(int activityID, int rewardID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ActivityReward request = new Request_ActivityReward();
        request.activityID = (uint)activityID;
        request.rewardID = (uint)rewardID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityReward, mSeqID, code);

        mSeqID++;
    }

    /// <summary>
    /// 活动奖励购买.
    /// </summary>
    public void Request_ActivityRewardBuy(int activityID, int rewardID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        // The reward, buy and sign requests share the Request_ActivityReward body and differ only
        // in the command code.
        Request_ActivityReward request = new Request_ActivityReward();
        request.activityID = (uint)activityID;
        request.rewardID = (uint)rewardID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityRewardBuy, mSeqID, code);

        mSeqID++;
    }

    /// <summary>
    /// 活动奖励签到.
    /// </summary>
    public void Request_ActivityRewardSign(int activityID, int rewardID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ActivityReward request = new Request_ActivityReward();
        request.activityID = (uint)activityID;
        request.rewardID = (uint)rewardID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityRewardSign, mSeqID, code);

        mSeqID++;
    }

    public void Response_ActivityReward(Response_ActivityReward response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        if (errorCode == GenerError.OK)
        {
            int activityID = (int)response.activityID;
            int rewardID = (int)response.rewardID;

            parameters.Add(activityID);
            parameters.Add(rewardID);

            // The reward is marked as taken before the props are applied. The success list is
            // [errorCode, activityID, rewardID, check].
            player.ActivityReward(activityID, rewardID);

            bool check = false;
            if (response.reward != null)
                check = player.PropReward(response.reward);

            parameters.Add(check);
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 活动总积分奖.
    /// </summary>
    public void Request_ActivityComplete(int activityID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ActivityComplete request = new Request_ActivityComplete();
        request.activityID = (uint)activityID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ActivityComplete, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// Reports only the error code to the callback and changes no local state.
    /// </summary>
    public void Response_ActivityComplete(Response_ActivityComplete response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    #endregion



    #region 英雄神器相关

    /// <summary>
    /// 英雄招募.
    /// </summary>
    public void Request_PropUnlock(int propID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PropUnlock request = new Request_PropUnlock();
        request.propID = (uint)propID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropUnlock, mSeqID, code);

        mSeqID++;
    }
    public void Response_PropUnlock(Response_PropUnlock response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add((int)response.propID);

                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);

                // After the reward, a hero-type prop adds 1 to the HeroAmount record along with
                // its prop ID, and other types are not counted. The success list is [errorCode,
                // propID, check].
                PropType propType = (PropType)Game.Data.GetPropConfig((int)response.propID).type;
                if (propType == PropType.Hero)
                    Main.Activity.RecordProcessUpdate((int)RecordType.HeroAmount, 1, (int)response.propID);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 英雄疗伤.
    /// </summary>
    public void Request_HeroTreate(int heroID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_HeroTreate request = new Request_HeroTreate();
        request.heroID = (uint)heroID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_HeroTreate, mSeqID, code);

        mSeqID++;
    }
    public void Response_HeroTreate(Response_HeroTreate response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add((int)response.heroID);

                // A treated hero's state is set to 0, the value that the battle-end log prints as
                // alive. The success list is [errorCode, heroID].
                player.HeroState((int)response.heroID, 0);

                if (response.reward != null)
                    player.PropReward(response.reward);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 重置神器或天赋.
    /// </summary>
    /// <param name="propID">神器或天赋ID.</param>
    /// <param name="level">天赋等级.</param>
    public void Request_PropReset(int propID, int level, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PropUpgrade request = new Request_PropUpgrade();
        request.propID = (uint)propID;
        request.level = (uint)level;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropReset, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// 重置神器或天赋响应.
    /// </summary>
    public void Response_PropReset(Response_PropUpgrade response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add((int)response.propID);

                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);

                // The reward comes first, then ArtifactReset for artifacts, and other prop types
                // get no local change here. The success list is [errorCode, propID, check].
                PropType propType = (PropType)Game.Data.GetPropConfig((int)response.propID).type;
                if (propType == PropType.Artifact)
                    player.ArtifactReset((int)response.propID);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 升级神器或天赋.
    /// </summary>
    /// <param name="propID">神器或天赋ID.</param>
    /// <param name="level">天赋等级.</param>
    public void Request_PropUpgrade(int propID, int level, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_PropUpgrade request = new Request_PropUpgrade();
        request.propID = (uint)propID;
        request.level = (uint)level;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_PropUpgrade, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// 升级神器或天赋响应.
    /// </summary>
    public void Response_PropUpgrade(Response_PropUpgrade response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add((int)response.propID);

                // Upgrading runs in the opposite order to resetting: the artifact is upgraded
                // before the reward is applied.
                if (Game.Data.GetPropConfig((int)response.propID).type == (int)PropType.Artifact)
                    player.ArtifactUpgrade((int)response.propID);

                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 商店相关

    /// <summary>
    /// 每日商品刷新.
    /// </summary>
    public void Request_ShopData(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        // Shop data is requested with an empty Request_TaskData body under the shop command.
        // Response_ShopData then reads the list from the reply's tasks field into user.shops.
        Request_TaskData request = new Request_TaskData();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ShopData, mSeqID, code);

        mSeqID++;
    }
    public void Response_ShopData(Response_TaskData response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        switch ((GenerError)(int)response.errorCode)
        {
            case GenerError.OK:
                user.shops = response.tasks;
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 商品售买.
    /// </summary>
    /// <param name="shopID">商品ID.</param>
    public void Request_ShopBuy(int shopID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandEnd request = new Request_CommandEnd();
        request.commandID = (uint)shopID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ShopBuy, mSeqID, code);

        mSeqID++;
    }
    public void Response_ShopBuy(Response_CommandEnd response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add((int)response.commandID);

                // Any purchase first updates the bought item's shop entry with the command code
                // and -1. Buying MouthCard or GameCard then updates the paired reward entry with
                // the fixed values 84 and 30, or 84 and 2. Claiming a card reward stamps that
                // entry with the current time and 0. The success list is [errorCode, commandID,
                // check].
                player.ShopUpdate((int)response.commandID, Command_Game.Request_ShopBuy, -1);
                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);

                // 月卡商品.
                if (response.commandID == (int)GoodsType.MouthCard)
                {
                    Debug.Log("月卡生效");
                    player.ShopUpdate((int)GoodsType.MouthCardReward, 84, 30);
                }
                else if (response.commandID == (int)GoodsType.GameCard)
                {
                    Debug.Log("永久卡生效");
                    player.ShopUpdate((int)GoodsType.GameCardReward, 84, 2);
                }
                else if (response.commandID == (int)GoodsType.MouthCardReward)
                {
                    Debug.Log("月卡奖励");
                    player.ShopUpdate((int)GoodsType.MouthCardReward, Tools.GetIntTime(Tools.Now()), 0);
                }
                else if (response.commandID == (int)GoodsType.GameCardReward)
                {
                    Debug.Log("永久卡奖励");
                    player.ShopUpdate((int)GoodsType.GameCardReward, Tools.GetIntTime(Tools.Now()), 0);
                }
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 兑换码请求.
    /// </summary>
    /// <param name="code">兑换码.</param>
    public void Request_ExchangeCode(string code, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_ExchangeCode request = new Request_ExchangeCode();
        request.code = code;

        byte[] buffer = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_ExchangeCode, mSeqID, buffer);

        mSeqID++;
    }
    public void Response_ExchangeCode(Response_ExchangeCode response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // The success list is [errorCode, code, check].
                parameters.Add(response.code);
                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 发起免费抽取.
    /// </summary>
    public void Request_LotteryFree(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_CommandStart request = new Request_CommandStart();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_LotteryFree, mSeqID, code);

        mSeqID++;
    }
    public void Response_LotteryFree(Response_LotteryBuy response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // Free draws also store the next refresh ticker. The success list is [errorCode,
                // amount, check].
                parameters.Add((int)response.amount); // 剩余次数.

                // 更新事件.
                player.EventUpdate((int)UserAttribute.TimeLotteryFreeRefresh, response.ticker, 0, 0);

                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    /// <summary>
    /// 发起抽奖.
    /// </summary>
    /// <param name="amount">抽奖次数:1和10.</param>
    public void Request_LotteryBuy(int amount, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_LotteryBuy request = new Request_LotteryBuy();
        request.amount = (uint)amount;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_LotteryBuy, mSeqID, code);

        mSeqID++;
    }
    public void Response_LotteryBuy(Response_LotteryBuy response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // Uses the same list as the free draw but does not touch any timer.
                parameters.Add((int)response.amount); // 剩余次数.

                bool check = false;
                if (response.reward != null)
                    check = player.PropReward(response.reward);
                parameters.Add(check);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 历览相关

    /// <summary>
    /// 抽奖回忆.
    /// </summary>
    public void Request_LotteryHistory(int lotteryID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_LotteryHistory request = new Request_LotteryHistory();
        request.lotteryID = (uint)lotteryID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_LotteryHistory, mSeqID, code);

        mSeqID++;
    }
    public void Response_LotteryHistory(Response_LotteryHistory response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        // lotteryID is added before the error code is examined, so the list is always [errorCode,
        // lotteryID].
        parameters.Add((int)response.lotteryID);
        switch ((GenerError)(int)response.errorCode)
        {
            case GenerError.OK:
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion



    #region 沙场征伐相关

    /// <summary>
    /// 场次列表.
    /// </summary>
    public void Request_BattleData(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_BattleData request = new Request_BattleData();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_BattleData, mSeqID, code);

        mSeqID++;
    }
    public void Response_BattleData(Response_BattleData response)
    {
        // On success the battles are stored in user, then the callback runs. This handler is the
        // second step of Request_OtherData.
        switch ((GenerError)(int)response.errorCode)
        {
            case GenerError.OK:
                user.battles = response.battles;
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 加入战斗.
    /// </summary>
    public void Request_BattleJoin(List<int> heros, int fieldID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_BattleJoin request = new Request_BattleJoin();
        // The hero IDs are copied into a new uint list in the caller's order.
        request.heros = new List<uint>();
        request.fieldID = (uint)fieldID;
        for (int i = 0; i < heros.Count; i++)
        {
            request.heros.Add((uint)heros[i]);
        }

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_BattleJoin, mSeqID, code);

        mSeqID++;
    }

    public void Response_BattleJoin(Response_BattleJoin response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // On success the join time is stamped with the current time and the field ID is
                // stored. heroMarch is rebuilt from the reply's heroes, not from the request. The
                // callback receives [errorCode].
                player.EventUpdate((int)UserAttribute.TimeBattleJoin, Tools.GetIntTime(Tools.Now()), 0, 0);
                player.fieldID = (int)response.fieldID;
                player.heroMarch.Clear();
                for (int i = 0; i < response.heros.Count; i++)
                {
                    player.heroMarch.Add((int)response.heros[i]);
                }
                if (response.reward != null)
                    player.PropReward(response.reward);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 战斗详情.
    /// </summary>
    public void Request_BattleDetail(int battleID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_BattleDetail request = new Request_BattleDetail();
        request.battleID = battleID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_BattleDetail, mSeqID, code);

        mSeqID++;
    }
    public void Response_BattleDetail(Response_BattleDetail response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                parameters.Add(response.battleID);
                for (int i = 0; i < response.battle.players.Count; i++)
                {
                    // Players with an empty ID have their name passed through
                    // Game.Language.ConvertText, which edits the reply object before it goes out
                    // as [errorCode, battleID, battle].
                    if (string.IsNullOrEmpty(response.battle.players[i].ID))
                        response.battle.players[i].name = Game.Language.ConvertText(response.battle.players[i].name);
                }
                parameters.Add(response.battle);
                Debug.Log("场次有多少玩家: " + response.battle.players.Count);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 战斗回放.
    /// </summary>
    public void Request_BattleVideo(int battleID, int roundIndex, int videoID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_BattleVideo request = new Request_BattleVideo();
        request.battleID = battleID;
        request.roundIndex = roundIndex;
        request.videoIndex = videoID;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_BattleVideo, mSeqID, code);

        mSeqID++;
    }
    public void Response_BattleVideo(Response_BattleVideo response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // 战斗视频.
                VideoData video = new VideoData();
                video.battleID = response.battleID;
                video.player1 = response.player1;
                video.player2 = response.player2;
                video.rounds = response.rounds;
                video.winnerPosition = response.winnerPosition;

                parameters.Add(video);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 战斗结束.
    /// </summary>
    public void Request_BattleEnd(CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_BattleEnd request = new Request_BattleEnd();

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_BattleEnd, mSeqID, code);

        mSeqID++;
    }
    /// <summary>
    /// Server push handled without a callback. On success, in order, it sets hero states from
    /// heroState, clears the join timer, resets the march and field, and adds a battle record. It
    /// then applies rewards, refreshes the gate panel, broadcasts a message, and advances the
    /// battle-count task by 1. Non-OK codes change nothing.
    /// </summary>
    public void Response_BattleEnd(Response_BattleEnd response)
    {
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // 战斗结果.
                Debug.Log("战斗结果: " + response.battle.ID);

                if (response.heroState != null)
                {
                    foreach (int heroID in response.heroState.Keys)
                    {
                        Debug.Log("英雄: " + heroID + ", 状态: " + (response.heroState[heroID] == 0 ? "活着" : "死亡"));
                        player.HeroState(heroID, response.heroState[heroID]);
                    }
                }

                // 体力.
                player.EventUpdate((int)UserAttribute.TimeBattleJoin, 0, 0, 0);

                // 场次.
                player.heroMarch.Clear();
                // Setting fieldID to 0 and emptying heroMarch undoes what Response_BattleJoin set.
                player.fieldID = 0;

                BattleData battle = new BattleData();
                battle.ID = response.battle.ID;
                battle.ticker = response.battle.ticker;
                battle.winAmount = response.battle.winAmount;              // 是否是连胜.
                battle.reward = new List<PropData>();
                if (response.battle.reward != null)
                {
                    for (int i = 0; i < response.battle.reward.Count; i++)
                    {
                        PropData data = new PropData();
                        data.propID = response.battle.reward[i].propID;
                        // The stored record keeps propAmount minus lastNumber for each prop, so 50
                        // and 20 give 30. The full reply list, not this record, is what PropReward
                        // applies below.
                        data.propAmount = response.battle.reward[i].propAmount - response.battle.reward[i].lastNumber; // 多数量奖励.

                        battle.reward.Add(data);
                    }
                }
                // Newest records go first. Once the list passes 100 entries, the element at index
                // 100, the oldest, is dropped, so at most 100 are kept. BattleViewed is called
                // with true on the new record.
                player.battles.Insert(0, battle);
                player.BattleViewed(battle.ID, true);
                if (player.battles.Count > 100)
                {
                    player.battles.RemoveAt(100);
                }

                // 奖励结算.
                if (response.battle.reward != null)
                {
                    player.PropReward(response.battle.reward);
                }

                // 战区更新.
                Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Gate);
                if (panel != null)
                {
                    (panel as Panel_Gate).InitMarch();
                }

                // 喇叭播报.
                BoardCast.Instance.BoardMessage("ZhanDouJieShuTiShi", BoardType.Self);

                // 任务进度更新.
                player.TaskRewardUpdate((int)TaskCondition.BattleAmount, 1, 0);

                Debug.Log("场次： " + player.battles.Count);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }
    }
    #endregion


    #region 聊天相关

    // 玩家昵称,将来可能会与ID做个对比查询,现在用ID做了.
    public string GetUserID(string userName)
    {
        // Returns an empty string, not null, for an unknown name. GetUserName does the same for an
        // unknown ID.
        if (userNameToUserID.ContainsKey(userName))
            return userNameToUserID[userName];
        return "";
    }
    public string GetUserName(string userID)
    {
        if (userIDToUserName.ContainsKey(userID))
            return userIDToUserName[userID];
        return "";
    }

    /// <summary>
    /// 发送聊天信息.
    /// </summary>
    public void Request_MessageSend(MessageData message, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_MessageSend request = new Request_MessageSend();
        request.message = message;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_MessageSend, mSeqID, code);

        mSeqID++;

        // 本地服务器模式测试.
        if (Main.Instance.localServer == true)
        {
            // In local-server mode the message is still sent above, and is also echoed at once
            // through Response_MessageNew. The echo fills in the sender's ID and name, title 110
            // and the current time, plus the guild ID as parameter for GuildPrivate messages. The
            // callback still waits for a Response_MessageSend.
            Response_MessageNew response = new Response_MessageNew();
            response.message = request.message;
            response.message.userID = player.ID;
            response.message.userName = player.name;
            response.message.title = 110;
            response.message.ticker = Tools.GetIntTime(Tools.Now());
            if (response.message.type == (int)MessageType.GuildPrivate)
            {
                response.message.parameter = player.guildID;
            }
            Response_MessageNew(response);
        }
    }
    public void Response_MessageSend(Response_MessageSend response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        // Only the error code reaches the callback, whatever the result.
        switch ((GenerError)(int)response.errorCode)
        {
            case GenerError.OK:
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 新消息通知.
    /// </summary>
    public void Response_MessageNew(Response_MessageNew response)
    {
        // World messages go only to the scrolling broadcast. They are neither stored nor added to
        // the name maps.
        if (response.message.type == (int)MessageType.World)
        {
            // 走马灯.
            BoardCast.Instance.BoardMessage(response.message.message, BoardType.All);
        }
        else
        {
            // The maps are recreated if null, and a pair is added only when its key is new. The
            // first name seen for an ID therefore sticks, and a repeated name or ID never makes
            // Dictionary.Add throw.
            if (userNameToUserID == null)
                userNameToUserID = new Dictionary<string, string>();
            if (!userNameToUserID.ContainsKey(response.message.userName))
                userNameToUserID.Add(response.message.userName, response.message.userID);

            if (userIDToUserName == null)
                userIDToUserName = new Dictionary<string, string>();
            if (!userIDToUserName.ContainsKey(response.message.userID))
                userIDToUserName.Add(response.message.userID, response.message.userName);

            if (!player.messages.ContainsKey(response.message.type))
                player.messages.Add(response.message.type, new List<MessageData>());
            player.messages[response.message.type].Add(response.message);
            // Each message type keeps at most 100 entries: adding the 101st removes index 0, the
            // oldest.
            if (player.messages[response.message.type].Count > 100)
            {
                player.messages[response.message.type].RemoveAt(0);
            }

            // 所有聊天信息.
            Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Message);
            if (panel != null)
            {
                (panel as Panel_Message).MessageNew(response.message);
            }

            // Both the chat panel and the main panel are notified, each only if FindPanel returns
            // it.
            panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Main);
            if (panel != null)
            {
                (panel as Panel_Main).MessageNew(response.message);
            }
        }
    }
    #endregion


    #region 排行相关

    /// <summary>
    /// 排行榜请求.
    /// </summary>
    /// <param name="type">排行榜类型.</param>
    public void Request_RankData(int type, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Request_RankData request = new Request_RankData();
        request.type = type;

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_RankData, mSeqID, code);

        mSeqID++;
    }
    public void Response_RankData(Response_RankData response)
    {
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        switch ((GenerError)(int)response.errorCode)
        {
            case GenerError.OK:
                // The success list is [errorCode, type, rank, datas].
                parameters.Add(response.type);
                parameters.Add(response.rank);
                parameters.Add(response.datas);
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }
    #endregion

    #region 商城相关

    /// <summary>
    /// 发起支付.
    /// </summary>
    public void Request_GoodsOrderInfo(int payType, int shopID, CallbackWithArray callback)
    {
        mResponseMap.Add(mSeqID, callback);

        Debug.Log("Request_GoodsOrderInfo: " + payType + "  " + shopID);
        Request_GoodsOrderInfo request = new Request_GoodsOrderInfo();
        request.platform = 1;                     // 平台(1Android,2IOS,3PC)
        request.orderType = payType;              // 支付类型:1支付宝支付，2微信支付
        request.goodsID = shopID;                 // 商品ID.

        byte[] code = PackageBuilder.Encode(request);
        MainLogic.Instance.SendRequest(Module.Mdule_Game, Command_Game.Request_GoodsOrderInfo, mSeqID, code);

        mSeqID++;
    }
    public void Response_GoodsOrderInfo(Response_GoodsOrderInfo response)
    {
        Debug.Log("OrderInfo:" + response.orderData);
        parameters.Clear();
        parameters.Add((int)response.errorCode);
        GenerError errorCode = (GenerError)(int)response.errorCode;
        switch (errorCode)
        {
            case GenerError.OK:
                // Alipay orders pass orderData straight to the SDK with 0 as the first argument.
                // WeChat orders are parsed by LitJson's JsonMapper into a WechatOrder, and four
                // fields are joined with hyphens and sent with 1: prepayid "p", nonce_str "n",
                // timestamp "t" and sign "s" give "p-n-t-s". Either way the list is [errorCode,
                // orderData], and other order types add nothing.
                ServerPayType orderType = (ServerPayType)response.orderType;
                if (orderType == ServerPayType.Alipay)
                {
                    parameters.Add(response.orderData);
                    Main.Instance.SDK.RequestOrder(0, response.orderData);
                }
                else if (orderType == ServerPayType.Wechat)
                {
                    parameters.Add(response.orderData);
                    WechatOrder black = JsonMapper.ToObject<WechatOrder>(response.orderData); //解释成实例.
                    if (black != null)
                    {
                        // A differing appid is only logged together with mch_id, and the order
                        // still goes to the SDK.
                        if (Manager_SDK.WxAppID != black.appid)
                        {
                            Debug.Log(black.appid + "-" + black.mch_id);
                        }
                        string order = black.prepayid + "-" + black.nonce_str + "-" + black.timestamp + "-" + black.sign;
                        Main.Instance.SDK.RequestOrder(1, order);
                    }
                }
                break;
            case GenerError.NO_DATA:
                break;
            case GenerError.NOT_EXIST:
                break;
            case GenerError.NOT_ENOUGH:
                break;
        }

        if (mResponseMap.ContainsKey(response.msgID))
        {
            if (mResponseMap[response.msgID] != null)
            {
                mResponseMap[response.msgID](parameters);
            }
            mResponseMap.Remove(response.msgID);
        }
    }

    /// <summary>
    /// 充值结果.
    /// </summary>
    public void Response_RechargeInfo(Response_RechargeInfo response)
    {
        // Only a result of 1 applies anything. Reward props come first, then MouthCard and
        // GameCard purchases set the paired reward entry with the same values Response_ShopBuy
        // uses, then the shop panel's PaySuccess is called if the panel is found. Any other result
        // is only logged.
        if (response.result == 1)
        {
            // 奖励.
            if (response.reward != null)
                player.PropReward(response.reward);

            // 商品.
            if (response.goodsID == (int)GoodsType.MouthCard)
            {
                player.ShopUpdate((int)GoodsType.MouthCardReward, 84, 30);
            }
            else if (response.goodsID == (int)GoodsType.GameCard)
            {
                player.ShopUpdate((int)GoodsType.GameCardReward, 84, 2);
            }

            // 刷新.
            Panel panel = Controller.Instance.ui.FindPanel(PanelID.Panel_Shop);
            if (panel != null)
            {
                panel.GetComponent<Panel_Shop>().PaySuccess(response.goodsID);
            }
        }
        else
        {
            Debug.Log("Recharge result code:" + response.result);
        }
    }

    /// <summary>
    /// 商品类型.
    /// </summary>
    public enum GoodsType 
    {
        /// <summary>
        /// Shop IDs that Response_ShopBuy compares against commandID and Response_RechargeInfo
        /// compares against goodsID. Each card, MouthCard and GameCard, has a paired reward entry.
        /// </summary>
        MouthCardReward = 901,
        GameCardReward = 902,    // 永久卡奖励.
        MouthCard = 903,
        GameCard = 904,
    };
    #endregion
}
