/*
 * Runs the login screen. It connects to the account server and signs the player in by saved
 * account, form, registration or device ID. It then shows notices, picks a game server, and
 * decides whether Start enters the game or opens character creation. Connection progress arrives
 * through the single Main.Instance.network.connectCB slot, which each step overwrites with its own
 * handler before or after it drops or opens a connection. After a sign-in stores SDKToken,
 * SystemNotice requests the server list, ServerList picks m_SelectServer and connects, and
 * ServerRole fills GameToken and roleInServer for the Start button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_Login : Panel
{
    #region 参数配置
    /// <summary>
    /// Values reach ButtonClicked as ints. Setting and UserAgreement have no case there, so the
    /// Setting button does nothing. The value is also handed to csLogin.Init to choose between
    /// login and register.
    /// </summary>
    public enum Operater
    {
        /// <summary>
        /// 游戏开始
        /// </summary>
        GameStart,
        /// <summary>
        /// 账号登录
        /// </summary>
        AccountLogin,
        /// <summary>
        /// 账号登出
        /// </summary>
        AccountLogout,
        /// <summary>
        /// 用户协议
        /// </summary>
        UserAgreement,
        /// <summary>
        /// 游戏公告
        /// </summary>
        Notice,
        /// <summary>
        /// 游戏设定
        /// </summary>
        Setting,
        /// <summary>
        /// 注册账号
        /// </summary>
        Register,
        /// <summary>
        /// 服务器列表
        /// </summary>
        ServerList,
        /// <summary>
        /// 游客登录
        /// </summary>
        VisitorLogin,
    }

    /// <summary>
    /// 界面元素
    /// </summary>
    public Text[] m_Text;
    public Image[] m_Image;
    /// <summary>
    /// Roles follow the listeners in InitPanel: 0 logout, 1 start, 2 account login, 3 register, 4
    /// setting, 5 notice, 6 server list; m_Text[6] shows the signed-in account name.
    /// </summary>
    public Button[] m_Btn;
    public Page_Login csLogin;
    public Page_Notice csNotice;
    public Page_Agreement csAgreement;
    #endregion

    /// <summary>
    /// Comes from the sign-in or register reply, or from the device ID for a visitor, and is sent
    /// with the server-role request.
    /// </summary>
    public string SDKToken;
    /// <summary>
    /// Returned by ServerRole; Start either sends it with Request_GameEnter or hands it to the
    /// creation panel.
    /// </summary>
    public string GameToken;
    public List<NoticeData> notices;
    public List<ServerData> servers;
    /// <summary>
    /// Chosen by ServerList and null until a non-empty list arrives; Start returns early while it
    /// is null.
    /// </summary>
    public ServerData m_SelectServer;
    /// <summary>
    /// True only when ServerRole reports roleState 1; ConnectToGameServer resets it before each
    /// game-server connection.
    /// </summary>
    public bool roleInServer;
    #region 初始化相关
    public override void InitPanel()
    {
        Debug.Log("InitPanel: Panel_Login");
        base.InitPanel();
        // Colors, sub-page callbacks and listeners are set only on the first InitPanel, so a later
        // reopen does not add a second listener that would fire each click twice.
        if (!inited)
        {
            inited = true;
            m_Text[0].color = ColorDefine.colorGrayText;
            m_Text[1].color = ColorDefine.colorGrayText;
            m_Text[2].color = ColorDefine.colorGrayText;
            m_Text[3].color = ColorDefine.colorWhiteText;
            m_Text[4].color = ColorDefine.colorGrayText;
            m_Text[5].color = ColorDefine.colorGrayText;
            m_Text[6].color = ColorDefine.colorWhiteText;
            #region 绑定子面板委托
            csLogin.closeCB = LoginResult;
            csNotice.closeCB = NoticeResult;
            csAgreement.closeCB = AgreementResult;
            #endregion
            #region 绑定按钮委托
            m_Btn[0].onClick.AddListener(() => { ButtonClicked((int)Operater.AccountLogout); });
            m_Btn[1].onClick.AddListener(() => { ButtonClicked((int)Operater.GameStart); });
            m_Btn[2].onClick.AddListener(() => { ButtonClicked((int)Operater.AccountLogin); });
            m_Btn[3].onClick.AddListener(() => { ButtonClicked((int)Operater.Register); });
            m_Btn[4].onClick.AddListener(() => { ButtonClicked((int)Operater.Setting); });
            m_Btn[5].onClick.AddListener(() => { ButtonClicked((int)Operater.Notice); });
            m_Btn[6].onClick.AddListener(() => { ButtonClicked((int)Operater.ServerList); });
            #endregion
        }
        #region 临时处理
        // On every open, sub-pages and the logout button start hidden.
        csLogin.gameObject.SetActive(false);
        csNotice.gameObject.SetActive(false);
        csAgreement.gameObject.SetActive(false);
        m_Btn[0].gameObject.SetActive(false);
        #endregion
        #region 显示初始化
        m_Image[0].sprite = Game.Resource.LoadSprite(SpriteType.Texture, "BG_ZhuCheng", m_Image[0]);
        m_Image[1].sprite = Game.Resource.LoadSprite(SpriteType.Text, "LOGO", m_Image[1]);
        #endregion
        #region 账号服务器连接
        // Stops any Request_ServerList polling that ServerList left running before connecting
        // again.
        CancelInvoke();
        ConnectToAccountServer();
        #endregion

        #region 字体初始化
        m_Text[0].text = Game.Language.ConvertText("ZhuXiao");
        m_Text[1].text = "";
        m_Text[2].text = Game.Language.ConvertText("ZhangHaoDengLu");
        m_Text[4].text = Game.Language.ConvertText("JinRuYouXi");
        m_Text[5].text = Game.Language.ConvertText("ZhuCe");
        m_Text[3].text = Game.Language.ConvertText("BanBen") + ": " + Main.Instance.version;
        #endregion

        // Leaves only the login and register buttons visible until a sign-in succeeds.
        ReloadData();
        Main.Instance.network.ClearState();
        Debug.Log(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Login")
        {
            Debug.Log("ClientStatus: " + Main.Instance.network.NetWorkState());
            // In the Login scene an open connection is dropped and LoginConnect then waits on
            // connectCB; otherwise LoginConnect(-1) starts the connection itself and the callback
            // is set afterwards.
            if (Main.Instance.network.NetWorkState() == ClientStatus.Connected)
            {
                Main.Instance.network.Disconnect();
                Main.Instance.network.connectCB = LoginConnect;
            }
            else
            {
                LoginConnect(-1);
                Main.Instance.network.connectCB = LoginConnect;
            }
        }
        else
        {
            // Outside the Login scene no automatic sign-in runs, and the account-server connection
            // is set up a second time.
            ConnectToAccountServer();
        }
    }

    #endregion

    #region 显示相关
    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        // Ends the 10-second server-list polling so it does not keep running after the panel is
        // removed.
        CancelInvoke();
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// Signed-out button layout, also restored when Login reports a failure.
    /// </summary>
    public override void ReloadData()
    {
        m_Btn[0].gameObject.SetActive(false);
        m_Btn[1].gameObject.SetActive(false);
        m_Btn[2].gameObject.SetActive(true);
        m_Btn[3].gameObject.SetActive(true);
    }
    #endregion
    #region 功能相关
    /// <summary>
    /// Reply to the automatic Request_Login sent from LoginConnect: item 0 holds the GenerError
    /// code and item 2 the SDK token.
    /// </summary>
    public void Login(ArrayList parameters)
    {
        Debug.Log("Login: " + (int)parameters[0]);
        GenerError result = (GenerError)(int)parameters[0];
        if (result == GenerError.Success)
        {
            m_Btn[0].gameObject.SetActive(true);
            m_Text[6].text = Game.Setting.account;
            m_Btn[1].gameObject.SetActive(true);
            m_Btn[2].gameObject.SetActive(false);
            m_Btn[3].gameObject.SetActive(false);
            SDKToken = (string)parameters[2];
            UILogic.Instance.Request_SystemNotice(SystemNotice);
            // The account is saved only after success, so the stored list holds accounts that have
            // signed in.
            SaveAccount(Game.Setting.account, Game.Setting.password);
        }
        else
        {
            ReloadData();
        }
    }
    #region 按钮响应相关
    public void ButtonClicked(int operater)
    {
        switch ((Operater)operater)
        {
            //游戏开始
            case Operater.GameStart:
                Controller.Instance.sound.PlayClickSound();
                // A server in state 3 is handed to BoardCast with code 4 instead of being entered.
                if (m_SelectServer == null)
                    return;
                if (m_SelectServer.serverState == 3)
                {
                    BoardCast.Instance.Disconnect(4);
                    return;
                }

                // With a local server or an open connection, roleInServer from ServerRole decides
                // the route: an existing role enters the game, and otherwise the creation panel
                // gets GameToken.
                if (Main.Instance.localServer)
                {
                    if (roleInServer)
                    {
                        UILogic.Instance.Request_GameEnter(GameToken, GameEnter);
                    }
                    else
                    {
                        GameObject go = Controller.Instance.ui.CreatePanel(PanelID.Panel_Create);
                        var createPanel = go.GetComponent<Panel_Create>();
                        createPanel.GameToken = GameToken;
                    }
                    return;
                }

                if (Main.Instance.network.NetWorkState() == ClientStatus.Connected)
                {
                    if (roleInServer)
                    {
                        UILogic.Instance.Request_GameEnter(GameToken, GameEnter);
                    }
                    else
                    {
                        GameObject go = Controller.Instance.ui.CreatePanel(PanelID.Panel_Create);
                        var createPanel = go.GetComponent<Panel_Create>();
                        createPanel.GameToken = GameToken;
                    }
                    return;
                }

                // Without a connection, this reconnects to the selected server, which ends in a
                // new ServerRole reply; Start is not repeated, so the player presses it again.
                Debug.Log("连接不成功： " + Main.Instance.network.NetWorkState());
                ConnectToGameServer();
                return;
            case Operater.AccountLogin:
            case Operater.Register:
                Controller.Instance.sound.PlayClickSound();
                csLogin.gameObject.SetActive(true);
                // The login page gets 1 for AccountLogin or 6 for Register.
                csLogin.Init(operater);
                break;
            case Operater.AccountLogout:
                Controller.Instance.sound.PlayClickSound();
                m_Btn[0].gameObject.SetActive(false);
                m_Btn[1].gameObject.SetActive(false);
                m_Btn[2].gameObject.SetActive(true);
                m_Btn[3].gameObject.SetActive(true);
                // Signs out by reconnecting to the account server, which ends in Request_Logout.
                ConnectToAccountServer();
                break;
            case Operater.Notice:
                // notices is set only when SystemNotice succeeds, so this button does nothing
                // before then.
                if (notices != null)
                {
                    csNotice.gameObject.SetActive(true);
                    csNotice.Init(notices);
                }
                break;
            case Operater.ServerList:
                Debug.Log("暂时没有服务器列表");
                break;
            // Reached through LoginResult case 3. The device ID serves as SDKToken and no account
            // is saved.
            case Operater.VisitorLogin:
                m_Btn[0].gameObject.SetActive(true);
                m_Text[6].text = "";
                m_Btn[1].gameObject.SetActive(true);
                m_Btn[2].gameObject.SetActive(false);
                m_Btn[3].gameObject.SetActive(false);
                SDKToken = Main.Instance.deviceID;
                UILogic.Instance.Request_SystemNotice(SystemNotice);
                break;
        }
    }

    /// <summary>
    /// Unlike Login and Register, the token is item 1 here, and a failed reply changes nothing.
    /// </summary>
    public void VisitorLogin(ArrayList parameters)
    {
        GenerError result = (GenerError)(int)parameters[0];
        if (result == GenerError.Success)
        {
            m_Text[6].text = "";
            m_Btn[0].gameObject.SetActive(true);
            m_Btn[1].gameObject.SetActive(true);
            m_Btn[2].gameObject.SetActive(false);
            m_Btn[3].gameObject.SetActive(false);
            SDKToken = (string)parameters[1];
            UILogic.Instance.Request_SystemNotice(SystemNotice);
        }
    }

    /// <summary>
    /// closeCB of the login page. Item 0 selects the outcome: 0 only closes the page, 1 is a
    /// finished sign-in with the token at item 2, 2 opens the agreement with items 1 and 2, and 3
    /// switches to visitor login.
    /// </summary>
    public void LoginResult(ArrayList parameters)
    {
        var index = (int)parameters[0];
        csLogin.gameObject.SetActive(false);
        switch (index)
        {
            case 0:
                break;
            case 1:
                m_Text[6].text = Game.Setting.account;
                m_Btn[0].gameObject.SetActive(true);
                m_Btn[1].gameObject.SetActive(true);
                m_Btn[2].gameObject.SetActive(false);
                m_Btn[3].gameObject.SetActive(false);
                SDKToken = (string)parameters[2];
                UILogic.Instance.Request_SystemNotice(SystemNotice);
                break;
            case 2:
                csAgreement.gameObject.SetActive(true);
                csAgreement.Init(parameters[1].ToString(), parameters[2].ToString());
                break;
            case 3:
                ButtonClicked((int)Operater.VisitorLogin);
                break;
        }
    }

    /// <summary>
    /// Case 0 reopens the login page in register mode, and case 1 sends Request_Register with items
    /// 1 and 2, which is answered by Register.
    /// </summary>
    public void AgreementResult(ArrayList parameters)
    {
        var index = (int)parameters[0];
        csAgreement.gameObject.SetActive(false);
        switch (index)
        {
            case 0:
                ButtonClicked((int)Operater.Register);
                break;
            case 1:
                UILogic.Instance.Request_Register(parameters[1].ToString(), parameters[2].ToString(), Register);
                break;
        }
    }

    public void NoticeResult(int result)
    {
        Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
        csNotice.gameObject.SetActive(false);
    }

    /// <summary>
    /// On success, follows the same path as Login, including saving the account; a failure leaves
    /// the screen unchanged.
    /// </summary>
    public void Register(ArrayList parameters)
    {
        GenerError result = (GenerError)(int)parameters[0];
        if (result == GenerError.Success)
        {
            m_Text[6].text = Game.Setting.account;
            m_Btn[0].gameObject.SetActive(true);
            m_Btn[1].gameObject.SetActive(true);
            m_Btn[2].gameObject.SetActive(false);
            m_Btn[3].gameObject.SetActive(false);
            SDKToken = (string)parameters[2];
            UILogic.Instance.Request_SystemNotice(SystemNotice);
            SaveAccount(Game.Setting.account, Game.Setting.password);
        }
    }

    /// <summary>
    /// 账号存储格式
    /// 帐号|密码-账号|密码-账号|密码-账号|密码-账号|密码-
    /// </summary>
    /// <param name="aName"></param>
    /// <param name="aPass"></param>
    public void SaveAccount(string aName, string aPass)
    {
        // Keeps at most five name|password entries joined by dashes, newest first. Each stored
        // piece must split into a name and a password and names must be unique, or the data[1]
        // index or Add throws.
        if (!string.IsNullOrEmpty(Game.Setting.accountList))
        {
            Dictionary<string, string> mData = new Dictionary<string, string>();
            string[] accountList = Game.Setting.accountList.Split('-');
            string index = "";
            for (int i = 0; i < accountList.Length; i++)
            {
                string[] data = accountList[i].Split('|');
                mData.Add(data[0], data[1]);
                // After the loop, index holds the last stored name, which is the oldest because
                // new saves are written first.
                index = data[0];
            }
            if (mData.ContainsKey(aName))
            {
                mData[aName] = aPass;
            }
            else
            {
                // Example: stored a|1-b|2-c|3-d|4-e|5 and saving f|6 removes e, so the result
                // starts with f|6 followed by the other four.
                if (mData.Count == 5)
                {
                    mData.Remove(index);
                }
                mData.Add(aName, aPass);
            }

            // aName is written first and then removed from the dictionary so the loop writes each
            // remaining entry once. Dashes go only between entries, with none after the last.
            string value = "";
            value += aName + "|" + aPass;
            mData.Remove(aName);
            if (mData.Count > 0)
            {
                value += "-";
                int inter = 0;
                foreach (string key in mData.Keys)
                {
                    value += key + "|" + mData[key];
                    if (inter != mData.Count - 1)
                    {
                        value += "-";
                    }

                    inter++;
                }
            }

            Game.Setting.accountList = value;
        }
        else
        {
            // On the first save the list is just this entry, with no dash.
            Game.Setting.accountList = aName + "|" + aPass;
        }
    }

    /// <summary>
    /// Runs after every sign-in path. The notice page opens by itself when notices arrive, and
    /// whatever the result, settings are saved and the server list is requested.
    /// </summary>
    public void SystemNotice(ArrayList parameters)
    {
        GenerError result = (GenerError)(int)parameters[0];
        if (result == GenerError.Success)
        {
            notices = (List<NoticeData>)parameters[1];
            if (notices != null)
            {
                csNotice.gameObject.SetActive(true);
                csNotice.Init(notices);
            }
        }

        Game.Data.SaveGameSetting();
        Request_ServerList();
    }

    public void ServerList(ArrayList parameters)
    {
        GenerError result = (GenerError)(int)parameters[0];
        if (result == GenerError.Success)
        {
            servers = (List<ServerData>)parameters[1];
            m_SelectServer = null;
            if (servers != null)
                Debug.Log("服务器数量： " + servers.Count);
            // An empty or missing list leaves m_SelectServer null, so Start does nothing.
            if (servers == null || servers.Count == 0)
                return;

            // Selection order: the saved serverID first, where 0 means none and the last match
            // wins; else the last server in state 4 or 1; else the last server. Example: saved ID
            // 0 with states [2, 1, 4] picks the third server.
            if (Game.Setting.serverID != 0 && servers != null)
            {
                for (int i = 0; i < servers.Count; i++)
                {
                    if (servers[i].serverID == Game.Setting.serverID)
                    {
                        m_SelectServer = servers[i];
                    }
                }
            }

            if (m_SelectServer == null)
            {
                for (int i = 0; i < servers.Count; i++)
                {
                    if (servers[i].serverState == 4 || servers[i].serverState == 1)
                    {
                        m_SelectServer = servers[i];
                    }
                }
            }

            if (m_SelectServer == null)
            {
                m_SelectServer = servers[servers.Count - 1];
            }

            m_Btn[6].gameObject.SetActive(false);
            // A server not in state 3 is connected at once. In state 3 the list is requested again
            // every 10 seconds, starting after 10, by method name, so renaming Request_ServerList
            // stops the polling.
            if (m_SelectServer.serverState != 3)
            {
                CancelInvoke();
                ConnectToGameServer();
                return;
            }
            else
            {
                // While waiting, connection events go to BoardCast.
                Main.Instance.network.connectCB = BoardCast.Instance.Disconnect;
                CancelInvoke("Request_ServerList");
                InvokeRepeating("Request_ServerList", 10, 10);
            }
        }
    }

    public void Request_ServerList()
    {
        UILogic.Instance.Request_ServerList(ServerList);
    }


    /// <summary>
    /// connectCB handler for the Login scene: -1 opens the account-server connection, 1 signs in
    /// with the saved account, and any other result goes to BoardCast as -2.
    /// </summary>
    public void LoginConnect(int result)
    {
        Debug.Log("LoginConnect: " + result);
        if (result == -1)
        {
            Main.Instance.network.ConnectServer(Main.Instance.serverIP, Main.Instance.serverPort.ToString());
        }
        else if (result == 1)
        {
            Main.Instance.network.connectCB = null;
            // With no saved account, the player signs in through the login or register buttons.
            if (!string.IsNullOrEmpty(Game.Setting.account) && Main.Instance.SceneName == "Login")
            {
                UILogic.Instance.Request_Login(Game.Setting.account, Game.Setting.password, Login);
            }
        }
        else
        {
            BoardCast.Instance.Disconnect(-2);
        }
    }

    /// <summary>
    /// Three routes lead to Request_Logout: a local server calls it at once, the disconnect flag
    /// connects directly, and otherwise the current link is dropped and ReconnectAccountServer
    /// waits on connectCB.
    /// </summary>
    public void ConnectToAccountServer()
    {
        if (Main.Instance.localServer)
        {
            IWantLogout(1);
        }
        else if (Main.Instance.disconnect)
        {
            ReconnectAccountServer(-1);
        }
        else
        {
            Main.Instance.network.Disconnect();
            Main.Instance.network.connectCB = ReconnectAccountServer;
        }
    }

    public void ReconnectAccountServer(int result)
    {
        Debug.Log("ReconnectAccountServer: " + result);
        if (result == -1)
        {
            // The handler is set before ConnectServer so the result of this attempt reaches
            // IWantLogout.
            Main.Instance.network.connectCB = IWantLogout;
            Main.Instance.network.ConnectServer(Main.Instance.serverIP, Main.Instance.serverPort.ToString());
        }
        else
        {
            // Any result other than -1 goes to BoardCast with code 3.
            BoardCast.Instance.Disconnect(3);
        }
    }

    public void IWantLogout(int result)
    {
        Debug.Log("IWantLogout: " + result);
        if (result == 1)
        {
            // Clearing connectCB keeps later connection events from sending the logout again.
            Main.Instance.network.connectCB = null;
            UILogic.Instance.Request_Logout(Game.Setting.account);
        }
        else
        {
            BoardCast.Instance.Disconnect(result);
        }
    }

    /// <summary>
    /// Uses the same drop-then-callback pattern for the selected game server, and resets
    /// roleInServer so Start cannot act on the role state of an earlier server.
    /// </summary>
    public void ConnectToGameServer()
    {
        Debug.Log("ConnectToGameServer");
        roleInServer = false;
        if (Main.Instance.localServer)
        {
            RoleInServer(1);
        }
        else
        {
            Main.Instance.network.Disconnect();
            Main.Instance.network.connectCB = RoleInServer;
        }
    }

    /// <summary>
    /// Needs m_SelectServer set. Result 1 requests the role with SDKToken and the server ID, -1
    /// connects to the server's own IP and port, and any other value goes to BoardCast.
    /// </summary>
    public void RoleInServer(int result)
    {
        Debug.Log("RoleInServer: " + result);
        if (result == 1)
        {
            Main.Instance.network.connectCB = null;
            UILogic.Instance.Request_ServerRole(SDKToken, (int)m_SelectServer.serverID, ServerRole);
        }
        else if (result == -1)
        {
            Main.Instance.network.ConnectServer(m_SelectServer.serverIP, m_SelectServer.serverPort);
        }
        else
        {
            BoardCast.Instance.Disconnect(result);
        }
    }

    /// <summary>
    /// Item 1 is the game token and item 2 the role state, where 1 means a role exists; afterwards
    /// connection events are routed to BoardCast.
    /// </summary>
    public void ServerRole(ArrayList parameters)
    {
        var error = (int)parameters[0];
        roleInServer = false;
        GenerError result = (GenerError)error;
        if (result == GenerError.Success)
        {
            GameToken = (string)parameters[1];
            // Unboxing needs the exact type, so item 2 must be a boxed uint; a boxed int would
            // throw InvalidCastException.
            uint roleState = (uint)parameters[2];
            if (roleState == 1)
            {
                roleInServer = true;
            }
            else
            {
                roleInServer = false;
            }
            Main.Instance.network.connectCB = BoardCast.Instance.Disconnect;
        }
    }

    public void GameEnter(ArrayList parameters)
    {
        var error = (int)parameters[0];
        GenerError result = (GenerError)error;
    }

    #endregion
    #endregion
}
