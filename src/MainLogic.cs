/*
 * Carries client requests out and routes server replies back in for a Unity client. SendRequest
 * either calls the in-process serverLogic directly, when Main.Instance.localServer is set, or
 * hands the bytes to the network layer. MessageHandle takes each reply header and its payload,
 * picks a handler by main command ID and then by sub command ID, decodes the payload with
 * PackageBuilder, and passes the result to UILogic or GameLogic. OnFrameUpdate scans the player's
 * timed events every frame and fires follow-up requests. A shared inRequest flag stops that scan
 * from running again until one of the request callbacks clears it. Init must run before Instance
 * is usable, and nothing happens per frame until SetPlayer has been called.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using LitJson;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// 消息处理逻辑
/// </summary>
public class MainLogic
{
    /// <summary>
    /// Static access point for the rest of the client; it stays null until Init runs on an
    /// instance.
    /// </summary>
    public static MainLogic Instance;

    /// <summary>
    /// Called with the sub command ID after every UI reply, on the error path and the success path
    /// alike, so the UI can unlock the button that sent the request; it may be null, and each call
    /// site checks for that.
    /// </summary>
    public CallbackWithInt uiResponseCB;

    /// <summary>
    /// 玩家数据源
    /// </summary>
    PlayerData player;

    /// <summary>
    /// Set when OnFrameUpdate issues a timed request and cleared by the PhysicalReward, TaskNew,
    /// LeftAmount and AuspiciousEvent callbacks; while it is true, the event scan is skipped on
    /// each frame.
    /// </summary>
    bool inRequest;

	/// <summary>
	/// The single Tip_Event popup created by AuspiciousEvent; while it is non-null no second popup
	/// is created, and OperaterClicked sets it back to null through the popup's removeCB.
	/// </summary>
	Tip_Event csTip;

    /// <summary>
    /// Publishes this object as the static Instance; a later call replaces any earlier instance.
    /// </summary>
    public void Init()
	{
		Instance = this;
	}

	/// <summary>
	/// Stores the player for the per-frame scan and hooks the player's wzxcLevelUpCallback, so
	/// PlayerData can start a level-up request by passing an ArrayList of [eliteStage, battleID] to
	/// Request_WZXCLevelUp.
	/// </summary>
	public void SetPlayer(PlayerData thePlayer)
	{
        player = thePlayer;
        thePlayer.wzxcLevelUpCallback = new CallbackWithArray(Request_WZXCLevelUp);
	}

    #region 发送请求
    /// <summary>
    /// 请求服务端
    /// </summary>
    /// <param name="mainCmdID">主命令字</param>
    /// <param name="subCmdID">子命令字</param>
    /// <param name="data">Data.</param>
    public void SendRequest(int mainCmdID, int subCmdID, uint msgID, byte[] data)
    {
        // In local-server mode, requests never reach the network. The User, Game and UI main
        // commands go to the matching serverLogic handler, with msgID narrowed to int. System and
        // Sociality requests, and any unknown main ID, are dropped without a reply.
        if (Main.Instance.localServer)
        {
            // The byte array is concatenated as an object, so the log shows its type name and not
            // its contents.
            Debug.Log(string.Concat("Request: ", mainCmdID, "  ", subCmdID ," data: ", data));
            // The device ID serves as the user identity that the local server handlers receive.
            string userID = Main.Instance.deviceID;
            switch ((MainID)mainCmdID)
            {
                case MainID.System:
                    break;
                case MainID.Sociality:
                    break;
                case MainID.User:
                    Main.Instance.serverLogic.UserCmdHandler(userID, mainCmdID, subCmdID, (int)msgID, data);
					break;
                case MainID.Game:
                    Main.Instance.serverLogic.GameCmdHandler(userID, mainCmdID, subCmdID, (int)msgID, data);
					break;
                case MainID.UI:
                    Main.Instance.serverLogic.UICmdHandler(userID, mainCmdID, subCmdID, (int)msgID, data);
					break;
                default:
                    break;
            }
        }
        else
        {
            // Remote mode converts mainCmdID back to uint for the network layer; a negative ID
            // would wrap to a large unsigned value instead of failing.
            Main.Instance.network.Request((uint)mainCmdID, subCmdID, msgID, data);
        }
    }
    #endregion

    #region 收到的消息处理
    // 处理收到的消息
	public void MessageHandle(int[] list, byte[] data)
    {
        // The header array must hold at least four entries in this order: main command, sub
        // command, message ID, error code; a shorter array throws IndexOutOfRangeException here.
        uint mainCmdID = (uint)list[0];
        int subCmdID = list[1];
		int msgID = list[2];
		int errorCode = list[3];

        // The main ID is unsigned, so each case casts its MainID value to uint before the two are
        // compared.
        switch (mainCmdID)
        {
            // 系统主命令码
            case (uint)MainID.System:
                SystemCmdHandler(subCmdID, msgID, errorCode, data);
				break;
			case (uint)MainID.User:
                UserCmdHandler(subCmdID, msgID, errorCode, data);
                break;
            case (uint)MainID.Sociality:
                SocialityCmdHandler(subCmdID, msgID, errorCode, data);
				break;
            case (uint)MainID.UI:
                UICmdHandler(subCmdID, msgID, errorCode, data);
				break;
			case (uint)MainID.Game:
                GameCmdHandler(subCmdID, msgID, errorCode, data);
                break;

			default:
                // A reply with an unrecognised main command is logged and dropped; no callback
                // runs, so a UI element waiting on it stays locked.
                Debug.LogError("无法识别的主命令:" + mainCmdID);
                break;
        }
    }

    /// <summary>
    /// Heartbeat and disconnect replies are accepted and do nothing; errorCode and the payload are
    /// ignored for every system sub command.
    /// </summary>
    public void SystemCmdHandler(int subCmdID, int msgID, int errorCode, byte[] data)
    {
        switch (subCmdID)
        {
            case (int)SystemID.Heartbeat:
                break;
            case (int)SystemID.DisConnect:
                break;

            default:
                Debug.LogError("无法识别的系统子命令:" + subCmdID);
                break;
        }
    }

    /// <summary>
    /// A nonzero error code is reported to UILogic.DoCallback under the message ID, and the payload
    /// is not decoded at all. Only error code 0 goes on to the per sub command decoding below.
    /// </summary>
    public void UserCmdHandler(int subCmdID, int msgID, int errorCode, byte[] data)
    {
		// 将错误提示反馈到页面上
		if (errorCode != 0)
		{
            UILogic.Instance.DoCallback((uint)msgID, errorCode);
		}
		else
		{
			switch (subCmdID)
			{
				case (int)UserID.Register:
                    // Each branch decodes the payload into its own response type, copies the
                    // header's errorCode and msgID onto the result, and then calls the UILogic
                    // method of the same name.
                    Response_Register registerData = PackageBuilder.Decode<Response_Register>(data);
					// errorCode is always 0 at this point, because nonzero codes took the branch
					// above.
					registerData.errorCode = (uint)errorCode;
					registerData.msgID = (uint)msgID;
                    UILogic.Instance.Response_Register(registerData);
					break;
				case (int)UserID.Login:
                    Response_Login loginData = PackageBuilder.Decode<Response_Login>(data);               
					loginData.errorCode = (uint)errorCode;
					loginData.msgID = (uint)msgID;
					UILogic.Instance.Response_Login(loginData);
					break;
				case (int)UserID.Logout:
                    // Logout is the one user reply that does not copy the header fields onto the
                    // decoded object, so those fields keep whatever the decoder left in them.
                    Response_Logout logoutData = PackageBuilder.Decode<Response_Logout>(data);
					UILogic.Instance.Response_Logout(logoutData);
					break;
                case (int)UserID.SystemNotice:
                    Response_SystemNotice postData = PackageBuilder.Decode<Response_SystemNotice>(data);
                    postData.errorCode = (uint)errorCode;
                    postData.msgID = (uint)msgID;
                    UILogic.Instance.Response_SystemNotice(postData);
                    break;
                case (int)UserID.ServerList:
                    Response_ServerList serverData = PackageBuilder.Decode<Response_ServerList>(data);
                    serverData.errorCode = (uint)errorCode;
                    serverData.msgID = (uint)msgID;
                    UILogic.Instance.Response_ServerList(serverData);
                    break;
                // The test reply is only written to the log entry by entry; nothing is forwarded
                // to the UI.
                case (int)UserID.Test:
                    Response_Test testData = PackageBuilder.Decode<Response_Test>(data);
                    foreach (uint key in testData.dict.Keys)
                    {
                        Debug.Log(key+"  "+testData.dict[key]);
                    }
					break;
				default:
					Debug.LogError("无法识别的用户子命令:" + subCmdID);
					break;
			}
		}
    }

    /// <summary>
    /// ApplyFriend is recognised but has no handling yet, and errorCode is not checked for social
    /// replies.
    /// </summary>
    public void SocialityCmdHandler(int subCmdID, int msgID, int errorCode, byte[] data)
    {
        switch (subCmdID)
        {
            case (int)SocialityID.ApplyFriend:
                break;
            default:
                Debug.LogError("无法识别的社交子命令:" + subCmdID);
                break;
        }
    }

    /// <summary>
    /// UI replies with a nonzero error code skip decoding, report the code to UILogic under the
    /// message ID, and still call uiResponseCB so the originating button unlocks.
    /// </summary>
    public void UICmdHandler(int subCmdID, int msgID, int errorCode, byte[] data)
    {
		if (errorCode != 0)
		{
            UILogic.Instance.DoCallback((uint)msgID, errorCode);
            // 从服务器返回的非正常提示信息，解锁按钮
            if (uiResponseCB != null)
            {
                uiResponseCB(subCmdID);
            }
            // Returning here means uiResponseCB runs exactly once per reply, not again at the end
            // of the method.
            return;
		}

        // On success, most cases repeat the same three steps: decode into the matching response
        // type, copy the header's errorCode (always 0 here) and msgID onto it, and forward it to
        // the UILogic method of the same name.
        switch (subCmdID)
        {
			// RechargeInfo is forwarded without copying the header fields.
			case (int)UIID.RechargeInfo:
                Response_RechargeInfo orderData = PackageBuilder.Decode<Response_RechargeInfo>(data);
                UILogic.Instance.Response_RechargeInfo(orderData);
				break;
			case (int)UIID.GoodsOrderInfo:
                Response_GoodsOrderInfo goodsOrderData = PackageBuilder.Decode<Response_GoodsOrderInfo>(data);
				goodsOrderData.errorCode = (uint)errorCode;
				goodsOrderData.msgID = (uint)msgID;
				UILogic.Instance.Response_GoodsOrderInfo(goodsOrderData);
				break;
            case (int)UIID.TimeReset:
                Response_TimeReset resetData = PackageBuilder.Decode<Response_TimeReset>(data);
                resetData.errorCode = (uint)errorCode;
                resetData.msgID = (uint)msgID;
                UILogic.Instance.Response_TimeReset(resetData);
                break;
            case (int)UIID.LeftAmount:
                Response_LeftAmount leftData = PackageBuilder.Decode<Response_LeftAmount>(data);
                leftData.errorCode = (uint)errorCode;
                leftData.msgID = (uint)msgID;
                UILogic.Instance.Response_LeftAmount(leftData);
                break;
            // The day and month change replies are forwarded without the header fields being
            // copied.
            case (int)UIID.DayChange:
                Response_DayChange dayData = PackageBuilder.Decode<Response_DayChange>(data);
                UILogic.Instance.Response_DayChange(dayData);
				break;
            case (int)UIID.MonthChange:
                Response_MonthChange monthData = PackageBuilder.Decode<Response_MonthChange>(data);
                UILogic.Instance.Response_MonthChange(monthData);
                break;
            case (int)UIID.SignReward:
                Response_SignReward signData = PackageBuilder.Decode<Response_SignReward>(data);
                signData.errorCode = (uint)errorCode;
                signData.msgID = (uint)msgID;
                UILogic.Instance.Response_SignReward(signData);
                break;
            case (int)UIID.TerrianChange:
                Response_TerrianChange terrianData = PackageBuilder.Decode<Response_TerrianChange>(data);
                terrianData.errorCode = (uint)errorCode;
                terrianData.msgID = (uint)msgID;
                UILogic.Instance.Response_TerrianChange(terrianData);
                break;
			case (int)UIID.SalaryReward:
                // Several sub commands share the Response_CommandEnd payload type, including
                // salary, auspicious event, task end, shop buy, proceeding end, command end,
                // discover end, soldier employ and training, and prop create. The sub command
                // alone decides which UILogic method receives it.
                Response_CommandEnd salaryData = PackageBuilder.Decode<Response_CommandEnd>(data);
				salaryData.errorCode = (uint)errorCode;
				salaryData.msgID = (uint)msgID;
				UILogic.Instance.Response_SalaryReward(salaryData);
                break;
            case (int)UIID.ServerRole:
                Response_ServerRole roleData = PackageBuilder.Decode<Response_ServerRole>(data);
                roleData.errorCode = (uint)errorCode;
                roleData.msgID = (uint)msgID;
                UILogic.Instance.Response_ServerRole(roleData);
                break;
            case (int)UIID.GameEnter:
                Response_GameEnter enterData = PackageBuilder.Decode<Response_GameEnter>(data);
                enterData.errorCode = (uint)errorCode;
                enterData.msgID = (uint)msgID;
                UILogic.Instance.Response_GameEnter(enterData);
				break;            
            case (int)UIID.CreateRole:
                Response_CreateRole createData = PackageBuilder.Decode<Response_CreateRole>(data);
                createData.errorCode = (uint)errorCode;
				createData.msgID = (uint)msgID;
                UILogic.Instance.Response_CreateRole(createData);
				break;
            case (int)UIID.Naming:
                Response_Naming namingData = PackageBuilder.Decode<Response_Naming>(data);
                namingData.errorCode = (uint)errorCode;
				namingData.msgID = (uint)msgID;
                UILogic.Instance.Response_Naming(namingData);
                break;
            case (int)UIID.TaskData:
                Response_TaskData taskData = PackageBuilder.Decode<Response_TaskData>(data);
                taskData.errorCode = (uint)errorCode;
                taskData.msgID = (uint)msgID;
                UILogic.Instance.Response_TaskData(taskData);
				break;
            case (int)UIID.AuspiciousEvent:
                Response_CommandEnd auspiciousData = PackageBuilder.Decode<Response_CommandEnd>(data);
                auspiciousData.errorCode = (uint)errorCode;
                auspiciousData.msgID = (uint)msgID;
                UILogic.Instance.Response_AuspiciousEvent(auspiciousData);
				break;
            case (int)UIID.TaskNew:
                Response_TaskNew taskNewData = PackageBuilder.Decode<Response_TaskNew>(data);
                taskNewData.errorCode = (uint)errorCode;
                taskNewData.msgID = (uint)msgID;
                UILogic.Instance.Response_TaskNew(taskNewData);
			    break;
            case (int)UIID.TaskStart:
                Response_CommandStart taskStartData = PackageBuilder.Decode<Response_CommandStart>(data);
                taskStartData.errorCode = (uint)errorCode;
                taskStartData.msgID = (uint)msgID;
                UILogic.Instance.Response_TaskStart(taskStartData);
			    break;
            case (int)UIID.TaskEnd:
                Response_CommandEnd taskEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                taskEndData.errorCode = (uint)errorCode;
                taskEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_TaskEnd(taskEndData);
			    break;
            case (int)UIID.PropUnlock:
                Response_PropUnlock propUnlockData = PackageBuilder.Decode<Response_PropUnlock>(data);
                propUnlockData.errorCode = (uint)errorCode;
                propUnlockData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropUnlock(propUnlockData);
			    break;
            case (int)UIID.PropUpgrade:
                Response_PropUpgrade propUpgradeData = PackageBuilder.Decode<Response_PropUpgrade>(data);
                propUpgradeData.errorCode = (uint)errorCode;
                propUpgradeData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropUpgrade(propUpgradeData);
			    break;
            case (int)UIID.PropReset:
                // A prop reset reply has the same layout as an upgrade and is decoded as
                // Response_PropUpgrade, but it goes to Response_PropReset.
                Response_PropUpgrade propResetData = PackageBuilder.Decode<Response_PropUpgrade>(data);
                propResetData.errorCode = (uint)errorCode;
                propResetData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropReset(propResetData);
			    break;
            case (int)UIID.HeroTreate:
                Response_HeroTreate heroTreateData = PackageBuilder.Decode<Response_HeroTreate>(data);
                heroTreateData.errorCode = (uint)errorCode;
                heroTreateData.msgID = (uint)msgID;
                UILogic.Instance.Response_HeroTreate(heroTreateData);
			    break;
            case (int)UIID.ShopData:
                // Shop data is decoded with the task data type and passed to Response_ShopData.
                Response_TaskData shopData = PackageBuilder.Decode<Response_TaskData>(data);
                shopData.errorCode = (uint)errorCode;
                shopData.msgID = (uint)msgID;
                UILogic.Instance.Response_ShopData(shopData);
			    break;
            case (int)UIID.ShopBuy:
                Response_CommandEnd shopBuyData = PackageBuilder.Decode<Response_CommandEnd>(data);
                shopBuyData.errorCode = (uint)errorCode;
                shopBuyData.msgID = (uint)msgID;
                UILogic.Instance.Response_ShopBuy(shopBuyData);
			    break;
            case (int)UIID.ExchangeCode:
                Response_ExchangeCode exchangeData = PackageBuilder.Decode<Response_ExchangeCode>(data);
                exchangeData.errorCode = (uint)errorCode;
                exchangeData.msgID = (uint)msgID;
                UILogic.Instance.Response_ExchangeCode(exchangeData);
			    break;
            case (int)UIID.LotteryFree:
                // The free and paid lottery replies share the Response_LotteryBuy type but reach
                // separate UILogic methods.
                Response_LotteryBuy freeData = PackageBuilder.Decode<Response_LotteryBuy>(data);
                freeData.errorCode = (uint)errorCode;
                freeData.msgID = (uint)msgID;
                UILogic.Instance.Response_LotteryFree(freeData);
			    break;
            case (int)UIID.LotteryBuy:
                Response_LotteryBuy buyData = PackageBuilder.Decode<Response_LotteryBuy>(data);
                buyData.errorCode = (uint)errorCode;
                buyData.msgID = (uint)msgID;
                UILogic.Instance.Response_LotteryBuy(buyData);
			    break;
            case (int)UIID.LotteryHistory:
                Response_LotteryHistory historyData = PackageBuilder.Decode<Response_LotteryHistory>(data);
                historyData.errorCode = (uint)errorCode;
                historyData.msgID = (uint)msgID;
                UILogic.Instance.Response_LotteryHistory(historyData);
			    break;
            case (int)UIID.MailList:
                Response_MailList listData = PackageBuilder.Decode<Response_MailList>(data);
                listData.errorCode = (uint)errorCode;
                listData.msgID = (uint)msgID;
                UILogic.Instance.Response_MailList(listData);
			    break;
            case (int)UIID.MailNew:
                Response_MailNew mailNewData = PackageBuilder.Decode<Response_MailNew>(data);
                mailNewData.errorCode = (uint)errorCode;
                mailNewData.msgID = (uint)msgID;
                UILogic.Instance.Response_MailNew(mailNewData);
			    break;
            case (int)UIID.MailRead:
                Response_MailRead readData = PackageBuilder.Decode<Response_MailRead>(data);
                readData.errorCode = (uint)errorCode;
                readData.msgID = (uint)msgID;
                UILogic.Instance.Response_MailRead(readData);
                break;
            case (int)UIID.MailReward:
                Response_MailReward rewardData = PackageBuilder.Decode<Response_MailReward>(data);
                rewardData.errorCode = (uint)errorCode;
                rewardData.msgID = (uint)msgID;
                UILogic.Instance.Response_MailReward(rewardData);
			    break;
            case (int)UIID.MailDelete:
                Response_MailDelete deleteData = PackageBuilder.Decode<Response_MailDelete>(data);
                deleteData.errorCode = (uint)errorCode;
                deleteData.msgID = (uint)msgID;
                UILogic.Instance.Response_MailDelete(deleteData);
			    break;
            case (int)UIID.ActivityUnlock:
                Response_ActivityUnlock unlockData = PackageBuilder.Decode<Response_ActivityUnlock>(data);
                unlockData.errorCode = (uint)errorCode;
                unlockData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityUnlock(unlockData);
			    break;
            case (int)UIID.ActivityJoin:
                Response_ActivityJoin joinData = PackageBuilder.Decode<Response_ActivityJoin>(data);
                joinData.errorCode = (uint)errorCode;
                joinData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityJoin(joinData);
			    break;
            case (int)UIID.ActivityReward:
                Response_ActivityReward actData = PackageBuilder.Decode<Response_ActivityReward>(data);
                actData.errorCode = (uint)errorCode;
                actData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityReward(actData);
			    break;
            case (int)UIID.ActivityGroupReward:
                // Group reward and group completion reward are both decoded as
                // Response_ActivityReward and sent to the same Response_ActivityReward method as a
                // plain activity reward; only the copied msgID tells them apart afterwards.
                Response_ActivityReward groupData = PackageBuilder.Decode<Response_ActivityReward>(data);
                groupData.errorCode = (uint)errorCode;
                groupData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityReward(groupData);
			    break;
            case (int)UIID.ActivityGroupCompleteReward:
                Response_ActivityReward completeData = PackageBuilder.Decode<Response_ActivityReward>(data);
                completeData.errorCode = (uint)errorCode;
                completeData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityReward(completeData);
			    break;
            case (int)UIID.ActivityComplete:
                Response_ActivityComplete activitCompleteData = PackageBuilder.Decode<Response_ActivityComplete>(data);
                activitCompleteData.errorCode = (uint)errorCode;
                activitCompleteData.msgID = (uint)msgID;
                UILogic.Instance.Response_ActivityComplete(activitCompleteData);
			    break;
            case (int)UIID.BattleData:
                Response_BattleData battleData = PackageBuilder.Decode<Response_BattleData>(data);
                battleData.errorCode = (uint)errorCode;
                battleData.msgID = (uint)msgID;
                UILogic.Instance.Response_BattleData(battleData);
			    break;
            case (int)UIID.BattleJoin:
                Response_BattleJoin battleJoinData = PackageBuilder.Decode<Response_BattleJoin>(data);
                battleJoinData.errorCode = (uint)errorCode;
                battleJoinData.msgID = (uint)msgID;
                UILogic.Instance.Response_BattleJoin(battleJoinData);
			    break;
            case (int)UIID.BattleDetail:
                Response_BattleDetail detailData = PackageBuilder.Decode<Response_BattleDetail>(data);
                detailData.errorCode = (uint)errorCode;
                detailData.msgID = (uint)msgID;
                UILogic.Instance.Response_BattleDetail(detailData);
                break;
            case (int)UIID.BattleVideo:
                Response_BattleVideo videoData = PackageBuilder.Decode<Response_BattleVideo>(data);
                videoData.errorCode = (uint)errorCode;
                videoData.msgID = (uint)msgID;
                UILogic.Instance.Response_BattleVideo(videoData);
                break;
            case (int)UIID.BattleEnd:
				Response_BattleEnd battleOverData = PackageBuilder.Decode<Response_BattleEnd>(data);
                battleOverData.errorCode = (uint)errorCode;
                battleOverData.msgID = (uint)msgID;
                UILogic.Instance.Response_BattleEnd(battleOverData);
                break;
            case (int)UIID.MessageNew:
                // A new message is not forwarded to the UI. Only when it carries a non-null reward
                // and its type equals 99 are the rewards applied straight to the player. This
                // requires SetPlayer to have run, and the decoded message field to be non-null.
                Response_MessageNew message = PackageBuilder.Decode<Response_MessageNew>(data);
                if (message.message.reward != null)
                {
                    if (message.message.type == 99)
                    {
                        player.PropReward(message.message.reward);
                    }
                }
                break;
            case (int)UIID.MessageList:
                // The message list reply uses the same payload type as a single new message and
                // goes to UILogic's Response_MessageNew, with no header fields copied.
                Response_MessageNew sdata = PackageBuilder.Decode<Response_MessageNew>(data);
                UILogic.Instance.Response_MessageNew(sdata);
                break;
            case (int)UIID.RankData:
                Response_RankData rankData = PackageBuilder.Decode<Response_RankData>(data);
                rankData.errorCode = (uint)errorCode;
                rankData.msgID = (uint)msgID;
                UILogic.Instance.Response_RankData(rankData);
                break;
            case (int)UIID.GuildSearch:
                Response_GuildSearch searchData = PackageBuilder.Decode<Response_GuildSearch>(data);
                searchData.errorCode = (uint)errorCode;
                searchData.msgID = (uint)msgID;
                UILogic.Instance.Response_GuildSearch(searchData);
                break;
            case (int)UIID.GuildCreate:
                Response_GuildCreate createGuildData = PackageBuilder.Decode<Response_GuildCreate>(data);
                createGuildData.errorCode = (uint)errorCode;
                createGuildData.msgID = (uint)msgID;
                UILogic.Instance.Response_GuildCreate(createGuildData);
                break;
            case (int)UIID.GuildJoin:
                Response_GuildJoin joinGuildData = PackageBuilder.Decode<Response_GuildJoin>(data);
                joinGuildData.errorCode = (uint)errorCode;
                joinGuildData.msgID = (uint)msgID;
                UILogic.Instance.Response_GuildJoin(joinGuildData);
                break;
            case (int)UIID.GuildNotice:
                Response_GuildNotice noticeData = PackageBuilder.Decode<Response_GuildNotice>(data);
                noticeData.errorCode = (uint)errorCode;
                noticeData.msgID = (uint)msgID;
                UILogic.Instance.Response_GuildNotice(noticeData);
                break;
            case (int)UIID.GuildOperater:
                Response_GuildOperater operateData = PackageBuilder.Decode<Response_GuildOperater>(data);
                operateData.errorCode = (uint)errorCode;
                operateData.msgID = (uint)msgID;
                UILogic.Instance.Response_GuildOperater(operateData);
                break;
            case (int)UIID.GuildCast:
                // Guild broadcast replies are forwarded without the header fields being copied.
                Response_GuildCast messageData = PackageBuilder.Decode<Response_GuildCast>(data);
                UILogic.Instance.Response_GuildCast(messageData);
                break;
            case (int)UIID.WZXCLevelUp:
                Response_WZXCLevelUp wzxcData = PackageBuilder.Decode<Response_WZXCLevelUp>(data);
                wzxcData.errorCode = (uint)errorCode;
                wzxcData.msgID = (uint)msgID;
                UILogic.Instance.Response_WZXCLevelUp(wzxcData);
                break;
			case (int)UIID.PhysicalReward:
                Response_PhysicalReward physicalData = PackageBuilder.Decode<Response_PhysicalReward>(data);
                physicalData.errorCode = (uint)errorCode;
                physicalData.msgID = (uint)msgID;
                UILogic.Instance.Response_PhysicalReward(physicalData);
                break;
            case (int)UIID.PhysicalEventStart:
                Response_PhysicalEventStart eventData = PackageBuilder.Decode<Response_PhysicalEventStart>(data);
                eventData.errorCode = (uint)errorCode;
                eventData.msgID = (uint)msgID;
                UILogic.Instance.Response_PhysicalEventStart(eventData);
                break;
            case (int)UIID.PhysicalEventEnd:
                Response_PhysicalEventEnd endData = PackageBuilder.Decode<Response_PhysicalEventEnd>(data);
                endData.errorCode = (uint)errorCode;
                endData.msgID = (uint)msgID;
                UILogic.Instance.Response_PhysicalEventEnd(endData);
                break;
            case (int)UIID.PhysicalBuy:
                Response_PhysicalBuy buyPhysicalData = PackageBuilder.Decode<Response_PhysicalBuy>(data);
                buyPhysicalData.errorCode = (uint)errorCode;
                buyPhysicalData.msgID = (uint)msgID;
                UILogic.Instance.Response_PhysicalBuy(buyPhysicalData);
                break;
			case (int)UIID.ProceedingStart:
                Response_CommandStart proStartData = PackageBuilder.Decode<Response_CommandStart>(data);
                proStartData.errorCode = (uint)errorCode;
                proStartData.msgID = (uint)msgID;
                UILogic.Instance.Response_ProceedingStart(proStartData);
                break;
            case (int)UIID.ProceedingEnd:
				Response_CommandEnd proEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                proEndData.errorCode = (uint)errorCode;
                proEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_ProceedingEnd(proEndData);
                break;
            case (int)UIID.CommandStart:
                Response_CommandStart cmdStartData = PackageBuilder.Decode<Response_CommandStart>(data);
                cmdStartData.errorCode = (uint)errorCode;
                cmdStartData.msgID = (uint)msgID;
                UILogic.Instance.Response_CommandStart(cmdStartData);
				break;
            case (int)UIID.CommandEnd:
                Response_CommandEnd cmdEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                cmdEndData.errorCode = (uint)errorCode;
                cmdEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_CommandEnd(cmdEndData);
                break;
			case (int)UIID.DiscoverStart:
                Response_CommandStart discoverStartData = PackageBuilder.Decode<Response_CommandStart>(data);
                discoverStartData.errorCode = (uint)errorCode;
                discoverStartData.msgID = (uint)msgID;
                UILogic.Instance.Response_DiscoverStart(discoverStartData);
                break;
            case (int)UIID.DiscoverEnd:
                Response_CommandEnd discoverEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                discoverEndData.errorCode = (uint)errorCode;
                discoverEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_DiscoverEnd(discoverEndData);
				break;
            case (int)UIID.SoldierEmploy:
                Response_CommandEnd employEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                employEndData.errorCode = (uint)errorCode;
                employEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_SoldierEmploye(employEndData);
                break;
			case (int)UIID.SoldierTraining:
                Response_CommandEnd trainEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                trainEndData.errorCode = (uint)errorCode;
                trainEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_SoldierTraining(trainEndData);
                break;
            case (int)UIID.PropReward:
                Response_PropReward rewData = PackageBuilder.Decode<Response_PropReward>(data);
                rewData.errorCode = (uint)errorCode;
                rewData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropReward(rewData);
				break;
            case (int)UIID.PropCreate:
				Response_CommandEnd createEndData = PackageBuilder.Decode<Response_CommandEnd>(data);
                createEndData.errorCode = (uint)errorCode;
                createEndData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropCreate(createEndData);
				break;
            case (int)UIID.PropRecycle:
                Response_PropRecycle recycleData = PackageBuilder.Decode<Response_PropRecycle>(data);
                recycleData.errorCode = (uint)errorCode;
                recycleData.msgID = (uint)msgID;
                UILogic.Instance.Response_PropRecycle(recycleData);
				break;
            case (int)UIID.EquipmentChange:
                Response_EquipmentChange equipData = PackageBuilder.Decode<Response_EquipmentChange>(data);
                equipData.errorCode = (uint)errorCode;
                equipData.msgID = (uint)msgID;
                UILogic.Instance.Response_EquipmentChange(equipData);
				break;
            // Check replies are accepted with no handling, but they still reach the uiResponseCB
            // call below.
            case (int)UIID.Check:
				break;
			default:
				// An unknown UI sub command is logged, but control still falls through to
				// uiResponseCB, so the button is unlocked anyway.
				Debug.LogError("无法识别的界面子命令:" + subCmdID);
                break;
        }

		// 从服务器返回的请求处理结果信息，解锁按钮
		if (uiResponseCB != null)
		{
			// Runs after every successful UI reply, recognised or not.
			uiResponseCB(subCmdID);
		}
    }

    /// <summary>
    /// Game reply errors go to GameLogic.DoCallback and, unlike UI replies, no uiResponseCB is
    /// called. AddJewel is accepted with no handling, and only MonsterKilled is decoded and
    /// forwarded.
    /// </summary>
    public void GameCmdHandler(int subCmdID, int msgID, int errorCode, byte[] data)
    {
        if (errorCode != 0)
		{
            GameLogic.Instance.DoCallback((uint)msgID, errorCode);
            return;
		}

        switch (subCmdID)
        {
            case (int)GameID.AddJewel:
                break;
            case (int)GameID.MonsterKilled:
                Response_MonsterKilled killData = PackageBuilder.Decode<Response_MonsterKilled>(data);
                killData.errorCode = (uint)errorCode;
                killData.msgID = (uint)msgID;
                GameLogic.Instance.Response_MonsterKilled(killData);
                break;
            default:
                Debug.LogError("无法识别的游戏子命令:" + subCmdID);
                break;
        }
    }
    #endregion

    #region 每帧检查事件状态
    /// <summary>
    /// Runs once per frame. It first advances the activity timer, then, unless a timed request is
    /// still pending, walks the player's events and sends at most one request per event that meets
    /// its conditions. inRequest is checked only before the loop, so one pass can start requests
    /// for several events.
    /// </summary>
    public void OnFrameUpdate(float frameTime)
    {
        if (player == null)
            return;
        // The activity timer advances every frame once a player is set, even while a timed request
        // is pending.
        Main.Activity.OnTimeUpdate(frameTime);
        
        // While a timed request is pending, the event scan is skipped until its callback clears
        // inRequest.
        if (inRequest)
        {
            return;
        }

        foreach (GameEvent evt in player.gameEvents)
        {
            // The current integer time is read again for every event; the deadlines below are
            // compared against it.
            int intTime = Tools.GetIntTime(Tools.Now());

            // A proceeding event is due once the current time is more than one unit past its
            // refreshTime. For example, with refreshTime 1000 the request fires at 1002, not 1001.
            // The event's requestFlag prevents a repeat, and nothing in this class clears that
            // flag.
            if (evt.eventID == (int)UserAttribute.TimeProceeding 
                && intTime > evt.refreshTime + 1 
                && !evt.requestFlag)
            {
                inRequest = true;
                evt.requestFlag = true;
                List<int> idList = new List<int>();
                idList.Add(evt.eventID);
                // Only this event's ID is sent to the left-amount request; its LeftAmount callback
                // releases the inRequest gate.
                UILogic.Instance.Request_LeftAmount(idList, new CallbackWithArray(LeftAmount));
            }
            // A startTicker of 0 means the event's timer is not running. Otherwise leftTime holds
            // the time elapsed since the start, and each case fires when it exceeds timeCost by
            // more than one. For example, with startTicker 500 and timeCost 60 nothing fires at
            // 561 (elapsed 61); the request goes out at 562.
            if (evt.startTicker != 0)
            {
                int leftTime = intTime - evt.startTicker;

                switch ((UserAttribute)evt.eventID)
                {
                    // 体力刷新定时器
                    case UserAttribute.TimePhysical:
                        // Physical refresh is requested only while the player's physical value is
                        // not full.
                        if (!player.PhysicalFull() 
                            && leftTime > evt.timeCost + 1 
                            && !evt.requestFlag)
                        {
                            inRequest = true;
                            evt.requestFlag = true;
                            UILogic.Instance.Request_PhysicalReward(new CallbackWithArray(PhysicalReward));
                        }
                        break;
                    case UserAttribute.TimeRoyalMission:
                        // Royal missions additionally need a remaining amount above zero and at
                        // least one hero.
                        if (leftTime > evt.timeCost + 1 
                            && evt.currentAmount > 0 
                            && !evt.requestFlag 
                            && player.heros.Count > 0)
                        {
                            inRequest = true;
                            evt.requestFlag = true;
                            UILogic.Instance.Request_TaskNew(new CallbackWithArray(TaskNew));
                        }
                        break;
                    case UserAttribute.TimeAuspiciousEvent:
                        // Auspicious events also require the main panel to be showing, because the
                        // callback places its popup on the current panel.
                        if (leftTime > evt.timeCost + 1 
                            && evt.currentAmount > 0 
                            && !evt.requestFlag 
                            && Controller.Instance.ui.currentPanelID == PanelID.Panel_Main
                            && player.heros.Count > 0)
                        {
                            inRequest = true;
                            evt.requestFlag = true;
                            UILogic.Instance.Request_AuspiciousEvent(new CallbackWithArray(AuspiciousEvent));
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Callback for the physical reward request. It releases the per-frame gate first, whatever the
    /// result; parameters[0] must hold a boxed GenerError, or the cast throws. The failure branch
    /// takes no action.
    /// </summary>
    public void PhysicalReward(ArrayList parameters)
    {
        inRequest = false;
        GenerError errorCode = (GenerError)parameters[0];
        if (errorCode != GenerError.error_success)
        {
        }
    }

    /// <summary>
    /// Callback for the new task request; it releases the gate in the same way, and the failure
    /// branch takes no action.
    /// </summary>
    public void TaskNew(ArrayList parameters)
    {
        inRequest = false;
        GenerError errorCode = (GenerError)parameters[0];
        if (errorCode != GenerError.error_success)
        {
        }
    }

    /// <summary>
    /// Callback for the left-amount request; it releases the gate in the same way, and the failure
    /// branch takes no action.
    /// </summary>
    public void LeftAmount(ArrayList parameters)
    {
        inRequest = false;
        GenerError errorCode = (GenerError)parameters[0];
        if (errorCode != GenerError.error_success)
        {
        }
    }

    /// <summary>
    /// Entry point reached through PlayerData's wzxcLevelUpCallback. parameters must hold boxed
    /// ints: elite stage at index 0 and battle ID at index 1. It does not touch inRequest, so it
    /// runs regardless of the per-frame gate.
    /// </summary>
    public void Request_WZXCLevelUp(ArrayList parameters)
    {
        int eliteStage = (int)parameters[0];
        int battleID = (int)parameters[1];
        Debug.Log("Request_WZXCLevelUp: " + eliteStage);
        UILogic.Instance.Request_WZXCLevelUp(eliteStage, battleID, new CallbackWithArray(WZXCLevelUp));
    }

    /// <summary>
    /// Level-up callback; it leaves inRequest alone, and the failure branch takes no action.
    /// </summary>
    public void WZXCLevelUp(ArrayList parameters)
    {
        GenerError errorCode = (GenerError)parameters[0];
        if (errorCode != GenerError.error_success)
        {

        }
    }

    /// <summary>
    /// Callback for the auspicious event request. It expects parameters[0] to be a GenerError,
    /// parameters[1] an int event ID, and parameters[2] a List&lt;PropData&gt;. The gate is
    /// released first, whatever the result.
    /// </summary>
    public void AuspiciousEvent(ArrayList parameters)
    {
        inRequest = false;
        GenerError errorCode = (GenerError)parameters[0];

        // The enum is compared with the literal 0, which C# allows for any enum type.
        if (errorCode == 0)
        {
            int id = (int)parameters[1];
            // An ID of 0 produces no popup.
            if (id != 0)
            {
                // While a tip is still on screen, a new result shows no second popup; that result
                // is not shown at all.
                if (csTip == null)
                {
                    if ((List<PropData>)parameters[2] != null)
                    {
                        // The popup is built from the Tip_Event UI resource and parented to the
                        // current panel's transform.
                        GameObject obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Event", 1, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI);
                        csTip = obj.GetComponent<Tip_Event>();
                        csTip.Init(id, (List<PropData>)parameters[2], false);
                        // Closing the popup calls OperaterClicked, which frees csTip so the next
                        // auspicious event can show a tip.
                        csTip.removeCB = new CallbackWithInt(OperaterClicked);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The index argument is ignored; clearing the reference is all it does, and it only drops the
    /// reference without destroying the popup object.
    /// </summary>
    public void OperaterClicked(int index)
	{
		if (csTip != null)
		{
			csTip = null;
		}
	}
    #endregion
}
