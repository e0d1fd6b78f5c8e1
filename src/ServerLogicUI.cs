/*
 * Serves in-game UI commands from the requesting device's pooled UserData. UICmdHandler maps each
 * sub ID to a Request_ method. That method checks the request against Game.Data config and the
 * user's attribute dictionary, records changes there, and reports item changes as PropData lists
 * whose lastNumber is a signed delta applied through User.PropUpdate. Many timed actions share one
 * pattern: the start handler stores Tools.GetIntTime(now) under the action's ID, a nonzero value
 * means running, and the end handler resets it to 0 and pays the reward. Result codes are small
 * integers returned in the reply.
 */
using LitJson;
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class ServerLogic : MonoBehaviour
{

    /// <summary>
    /// Several sub IDs reuse request types, and the client must send those shapes. SalaryReward,
    /// TaskEnd, ProceedingEnd, CommandEnd and DiscoverEnd decode Request_CommandEnd. TaskStart,
    /// ProceedingStart, CommandStart, DiscoverStart, Training, Employment and PropCreate decode
    /// Request_CommandStart. PropReset decodes Request_PropUpgrade, and LotteryFree decodes
    /// Request_LotteryBuy.
    /// </summary>
    public void UICmdHandler(string deviceID, int mainID, int subID, int msgID, byte[] data)
    {
        byte[] resData = null;
        int errorCode = 0;
        UISubID subCmdID = (UISubID)subID;
        switch (subCmdID)
        {
            case UISubID.TimeReset:
                {
                    Request_TimeReset quest = PackageBuilder.Decode<Request_TimeReset>(data);
                    Request_TimeReset(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ServerRole:
                {
                    Request_ServerRole quest = PackageBuilder.Decode<Request_ServerRole>(data);
                    Request_ServerRole(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.CreateRole:
                {
                    Request_CreateRole quest = PackageBuilder.Decode<Request_CreateRole>(data);
                    Request_CreateRole(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.Naming:
                {
                    Request_Naming quest = PackageBuilder.Decode<Request_Naming>(data);
                    Request_Naming(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.GameEnter:
                {
                    Request_GameEnter quest = PackageBuilder.Decode<Request_GameEnter>(data);
                    Request_GameEnter(deviceID, quest, out errorCode, out resData);
                    break;
                }
            // Empty cases leave resData null. So GameLeave, like DayChange, PropData, GoldConfirm,
            // MailNew, MessageSend, MessageNew and GuildCast, gets no reply.
            case UISubID.GameLeave:
                {

                    break;
                }
            case UISubID.TerrianChange:
                {
                    Request_TerrianChange quest = PackageBuilder.Decode<Request_TerrianChange>(data);
                    Request_TerrianChange(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.LeftAmount:
                {
                    Request_LeftAmount quest = PackageBuilder.Decode<Request_LeftAmount>(data);
                    Request_LeftAmount(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.DayChange:
                {

                    break;
                }
            case UISubID.SignReward:
                {
                    Request_SignReward quest = PackageBuilder.Decode<Request_SignReward>(data);
                    Request_SignReward(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.SalaryReward:
                {
                    Request_CommandEnd quest = PackageBuilder.Decode<Request_CommandEnd>(data);
                    Request_SalaryReward(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.AuspiciousEvent:
                {
                    // An empty Response_CommandEnd is sent without decoding the request.
                    resData = PackageBuilder.Encode(new Response_CommandEnd());
                    break;
                }
            case UISubID.TaskData:
                {
                    Request_TaskData quest = PackageBuilder.Decode<Request_TaskData>(data);
                    Request_TaskData(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.TaskNew:
                {
                    Request_TaskNew quest = PackageBuilder.Decode<Request_TaskNew>(data);
                    Request_TaskNew(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.TaskStart:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_TaskStart(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.TaskEnd:
                {
                    Request_CommandEnd quest = PackageBuilder.Decode<Request_CommandEnd>(data);
                    Request_TaskEnd(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropData:
                {
                    
                    break;
                }
            case UISubID.PropUnlock:
                {
                    Request_PropUnlock quest = PackageBuilder.Decode<Request_PropUnlock>(data);
                    Request_PropUnlock(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropUpgrade:
                {
                    Request_PropUpgrade quest = PackageBuilder.Decode<Request_PropUpgrade>(data);
                    Request_PropUpgrade(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropReset:
                {
                    Request_PropUpgrade quest = PackageBuilder.Decode<Request_PropUpgrade>(data);
                    Request_PropReset(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.EquipmentChange:
                {
                    Request_EquipmentChange quest = PackageBuilder.Decode<Request_EquipmentChange>(data);
                    Request_EquipmentChange(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ShopData:
                {
                    // ShopData answers with an empty Response_TaskData, the type TaskData also
                    // uses, and the payload is not decoded.
                    resData = PackageBuilder.Encode(new Response_TaskData());
                    break;
                }
            case UISubID.ShopBuy:
                {
                    Request_ShopBuy quest = PackageBuilder.Decode<Request_ShopBuy>(data);
                    Request_ShopBuy(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ExchangeCode:
                {
                    Request_ExchangeCode quest = PackageBuilder.Decode<Request_ExchangeCode>(data);
                    Request_ExchangeCode(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.GoldConfirm:
                {
                    
                    break;
                }
            case UISubID.GoodsOrderInfo:
                {
                    Request_GoodsOrderInfo quest = PackageBuilder.Decode<Request_GoodsOrderInfo>(data);
                    Request_GoodsOrderInfo(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.LotteryFree:
                {
                    Request_LotteryBuy quest = PackageBuilder.Decode<Request_LotteryBuy>(data);
                    Request_LotteryFree(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.LotteryBuy:
                {
                    Request_LotteryBuy quest = PackageBuilder.Decode<Request_LotteryBuy>(data);
                    Request_LotteryBuy(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.LotteryHistory:
                {
                    Request_LotteryHistory quest = PackageBuilder.Decode<Request_LotteryHistory>(data);
                    Request_LotteryHistory(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ActivityUnlock:
                {
                    Request_ActivityUnlock quest = PackageBuilder.Decode<Request_ActivityUnlock>(data);
                    Request_ActivityUnlock(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ActivityJoin:
                {
                    Request_ActivityJoin quest = PackageBuilder.Decode<Request_ActivityJoin>(data);
                    Request_ActivityJoin(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ActivityRewardBuy:
                {
                    Request_ActivityReward quest = PackageBuilder.Decode<Request_ActivityReward>(data);
                    Request_ActivityRewardBuy(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ActivityRewardSign:
                {
                    Request_ActivityReward quest = PackageBuilder.Decode<Request_ActivityReward>(data);
                    Request_ActivityRewardSign(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.ActivityReward:
                {
                    Request_ActivityReward quest = PackageBuilder.Decode<Request_ActivityReward>(data);
                    Request_ActivityReward(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ActivityComplete:
                {
                    Request_ActivityComplete quest = PackageBuilder.Decode<Request_ActivityComplete>(data);
                    Request_ActivityComplete(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.WZXCLevelUp:
                {
                    Request_WZXCLevelUp quest = PackageBuilder.Decode<Request_WZXCLevelUp>(data);
                    Request_WZXCLevelUp(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PhysicalReward:
                {
                    Request_PhysicalReward quest = PackageBuilder.Decode<Request_PhysicalReward>(data);
                    Request_PhysicalReward(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PhysicalBuy:
                {
                    Request_PhysicalBuy quest = PackageBuilder.Decode<Request_PhysicalBuy>(data);
                    Request_PhysicalBuy(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PhysicalEventStart:
                {
                    Request_PhysicalEventStart quest = PackageBuilder.Decode<Request_PhysicalEventStart>(data);
                    Request_PhysicalEventStart(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PhysicalEventEnd:
                {
                    Request_PhysicalEventEnd quest = PackageBuilder.Decode<Request_PhysicalEventEnd>(data);
                    Request_PhysicalEventEnd(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ProceedingStart:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_ProceedingStart(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.ProceedingEnd:
                {
                    Request_CommandEnd quest = PackageBuilder.Decode<Request_CommandEnd>(data);
                    Request_ProceedingEnd(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.CommandStart:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_CommandStart(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.CommandEnd:
                {
                    Request_CommandEnd quest = PackageBuilder.Decode<Request_CommandEnd>(data);
                    Request_CommandEnd(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.DiscoverStart:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_DiscoverStart(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.DiscoverEnd:
                {
                    Request_CommandEnd quest = PackageBuilder.Decode<Request_CommandEnd>(data);
                    Request_DiscoverEnd(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.Training:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_SoldierTraining(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.Employment:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_SoldierEmploye(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropCreate:
                {
                    Request_CommandStart quest = PackageBuilder.Decode<Request_CommandStart>(data);
                    Request_PropCreate(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropReward:
                {
                    Request_PropReward quest = PackageBuilder.Decode<Request_PropReward>(data);
                    Request_PropReward(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.PropRecycle:
                {
                    Request_PropRecycle quest = PackageBuilder.Decode<Request_PropRecycle>(data);
                    Request_PropRecycle(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.BattleData:
                {
                    Request_BattleData quest = PackageBuilder.Decode<Request_BattleData>(data);
                    Request_BattleData(deviceID, quest, out errorCode, out resData);
                    break;

                }
            case UISubID.BattleJoin:
                {
                    Request_BattleJoin quest = PackageBuilder.Decode<Request_BattleJoin>(data);
                    Request_BattleJoin(deviceID, quest, out errorCode, out resData);
                    break;

                }
            case UISubID.BattleDetail:
                {
                    Request_BattleDetail quest = PackageBuilder.Decode<Request_BattleDetail>(data);
                    Request_BattleDetail(deviceID, quest, out errorCode, out resData);
                    break;

                }
            case UISubID.BattleVideo:
                {
                    Request_BattleVideo quest = PackageBuilder.Decode<Request_BattleVideo>(data);
                    Request_BattleVideo(deviceID, quest, out errorCode, out resData);
                    break;

                }
            case UISubID.BattleEnd:
                {
                    Request_BattleEnd quest = PackageBuilder.Decode<Request_BattleEnd>(data);
                    Request_BattleEnd(deviceID, quest, out errorCode, out resData);
                    break;

                }

            case UISubID.HeroTreate:
                {
                    Request_HeroTreate quest = PackageBuilder.Decode<Request_HeroTreate>(data);
                    Request_HeroTreate(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.RankData:
                {
                    Request_RankData quest = PackageBuilder.Decode<Request_RankData>(data);
                    Request_RankData(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.MailList:
                {
                    Request_MailList quest = PackageBuilder.Decode<Request_MailList>(data);
                    Request_MailList(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.MailRead:
                {
                    Request_MailRead quest = PackageBuilder.Decode<Request_MailRead>(data);
                    Request_MailRead(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.MailReward:
                {
                    Request_MailReward quest = PackageBuilder.Decode<Request_MailReward>(data);
                    Request_MailReward(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.MailDelete:
                {
                    Request_MailDelete quest = PackageBuilder.Decode<Request_MailDelete>(data);
                    Request_MailDelete(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.MailNew:
                {

                    break;
                }
            case UISubID.MessageSend:
                {

                    break;
                }
            case UISubID.MessageNew:
                {

                    break;
                }

            case UISubID.GuildCreate:
                {
                    Request_GuildCreate quest = PackageBuilder.Decode<Request_GuildCreate>(data);
                    Request_GuildCreate(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.GuildJoin:
                {
                    Request_GuildJoin quest = PackageBuilder.Decode<Request_GuildJoin>(data);
                    Request_GuildJoin(deviceID, quest, out errorCode, out resData);
                    break;
                }

            case UISubID.GuildSearch:
                {
                    // An empty search result; the payload is not decoded.
                    resData = PackageBuilder.Encode(new Response_GuildSearch());
                    break;
                }
            case UISubID.GuildNotice:
                {
                    Request_GuildNotice quest = PackageBuilder.Decode<Request_GuildNotice>(data);
                    Request_GuildNotice(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UISubID.GuildCast:
                {

                    break;
                }
            case UISubID.GuildOperater:
                {
                    Request_GuildOperater quest = PackageBuilder.Decode<Request_GuildOperater>(data);
                    Request_GuildOperater(deviceID, quest, out errorCode, out resData);
                    break;
                }
        }
        // finalData is an out parameter, so every handler above must set resData, error paths
        // included. The error code therefore travels back inside an encoded reply; only the empty
        // cases and unknown sub IDs stay silent.
        if (resData != null)
            Response(deviceID, mainID, subID, msgID, errorCode, resData);
    }

    /// <summary>
    /// Echoes resetID. The UserPool lookup still requires the device to have entered the game,
    /// because the indexer throws for a missing key.
    /// </summary>
    public void Request_TimeReset(string deviceID, Request_TimeReset request, out int errorCode, out byte[] finalData)
    {
        Response_TimeReset response = new Response_TimeReset();
        response.resetID = request.resetID;
        errorCode = 0;


        UserData user = UserPool[deviceID];



        finalData = PackageBuilder.Encode<Response_TimeReset>(response);
    }


    /// <summary>
    /// Tells the client whether the account behind SDKToken already has a role: flag 1 when the
    /// saved user has a userName, 0 when it has none. The token is the file name, since Login
    /// returned the account as SDKToken. It goes back as GameToken, which CreateRole and GameEnter
    /// use to load the same file. With no file, flag keeps the response type's default and
    /// errorCode stays 0.
    /// </summary>
    public void Request_ServerRole(string deviceID, Request_ServerRole request, out int errorCode, out byte[] finalData)
    {
        Response_ServerRole response = new Response_ServerRole();
        response.GameToken = request.SDKToken;
        errorCode = 0;
        string filePath = "Data/ServersData/" + Main.Instance.ServersName + "/" + request.SDKToken;
        TextAsset userDataTa = Resources.Load(filePath) as TextAsset;
        if (userDataTa != null)
        {
            UserData user = JsonMapper.ToObject<UserData>(userDataTa.text);
            if (string.IsNullOrEmpty(user.userName))
            {
                response.flag = 0;
            }
            else
            {
                response.flag = 1;
            }
        }
        Debug.Log("Request_ServerRole: " + filePath+"  file null ? "+(userDataTa==null).ToString());
        finalData = PackageBuilder.Encode<Response_ServerRole>(response);
    }
    /// <summary>
    /// Builds a new role on top of the registered account file named by GameToken and pools it
    /// under the device ID. The file has to exist, because its text is parsed directly. Nothing
    /// here writes the role back to disk; Logout does that.
    /// </summary>
    public void Request_CreateRole(string deviceID, Request_CreateRole request, out int errorCode, out byte[] finalData)
    {
        Response_CreateRole response = new Response_CreateRole();

        errorCode = 0;

        string filePath = "Data/ServersData/" + Main.Instance.ServersName + "/" + request.GameToken;
        TextAsset userDataTa = Resources.Load(filePath) as TextAsset;
        Debug.Log((userDataTa == null).ToString() + "  " + filePath);
        int Ticker = Tools.GetIntTime(Tools.Now());

        UserData user = JsonMapper.ToObject<UserData>(userDataTa.text);
        user.userID = request.GameToken;
        user.userName = request.name;
        user.camp = request.camp;
        user.attribute = new Dictionary<int, int>();
        // Client-chosen attributes are copied first. The later keys are added with Dictionary.Add,
        // so a request that already holds 4, 30–33, 40–43, 91–134 or a configured 50–53 makes Add
        // throw.
        foreach (int key in request.attribute.Keys)
        {
            user.attribute.Add(key, request.attribute[key]);
        }
        // Attribute 4 starts at 120 and is also pushed as prop 8 through PropUpdate.
        // PhysicalReward, PhysicalEventStart and PhysicalBuy keep the same attribute-and-prop pair
        // in step.
        user.attribute.Add(4, 120);
        PropData physical = new PropData();
        physical.propID = 8;
        physical.lastNumber = user.attribute[4];
        user.PropUpdate(new List<PropData> { physical });
        // For each slot a from 30 to 33, the level 1 goes at a, 0 goes at a + 10, and the config
        // value for level 1 goes at a + 20. a - 21 gives the prop IDs 9 to 12 that WZXCLevelUp
        // uses. For example, a = 32 reads config (11, 1) and fills attributes 32, 42 and 52.
        for (int a = 30; a <= 33; a++)
        {
            user.attribute.Add(a, 1);
            user.attribute.Add(a + 10, 0);
            WZXCAttributeConfig cfg = Game.Data.GetWZXCAttributeConfig(a - 21, user.attribute[a]);
            if (cfg != null)
            {
                user.attribute.Add(a + 20, cfg.value);
            }
        }
        // Keys 91 to 134 start at 0. This creates slots that later handlers index directly without
        // ContainsKey: 91 and 92 for CommandStart, 95, 132 and 133 for SignReward, 102 for
        // PhysicalReward and 107 for SalaryReward.
        for (int i = 91; i < 135; i++)
        {
            user.attribute.Add(i, 0);
        }

        // Attribute 102 is the timer that PhysicalReward counts from, and GameEnter stamps 106
        // again on each entry.
        user.attribute[100] = Ticker;
        user.attribute[101] = Ticker;
        user.attribute[102] = Ticker;
        user.attribute[106] = Ticker;


        // Two starter mails: ID 1 carries only text, and ID 2 carries 100 of prop 1. MailReward
        // pays ID 2 once, and MailDelete refuses to delete it before then.
        user.mails=new List<MailData>();
        MailData mailData = new MailData();
        mailData.ID = 1;
        mailData.title = "欢迎来到XXX";
        mailData.ticker = (uint)Tools.GetIntTime(Tools.Now());
        mailData.message = "mmm111";
        user.mails.Add(mailData);
        MailData mailData2 = new MailData();
        mailData2.ID = 2;
        mailData2.title = "新手奖励";
        mailData2.ticker=(uint) Tools.GetIntTime(Tools.Now());
        mailData2.message = "mmm222";
        mailData2.props = new List<PropData>();
        PropData prop = new PropData();
        prop.propID = 1;
        prop.propAmount = 100;
        mailData2.props.Add(prop);
        user.mails.Add(mailData2);

        // Add throws if this device already has a pool entry, so CreateRole after GameEnter, or a
        // second CreateRole, on the same device fails.
        UserPool.Add(deviceID, user);
        response.user = user;
        finalData = PackageBuilder.Encode<Response_CreateRole>(response);

    }

    /// <summary>
    /// Loads an existing role from the file named by GameToken and runs ListToDictionary before
    /// use. It then stamps attribute 106 with the entry time and pools the user under the device
    /// ID. The file must exist, since its text is parsed directly, and a device already in UserPool
    /// makes Add throw.
    /// </summary>
    public void Request_GameEnter(string deviceID, Request_GameEnter request, out int errorCode, out byte[] finalData)
    {
        Response_GameEnter response = new Response_GameEnter();
        errorCode = 0;


        string filePath = "Data/ServersData/" + Main.Instance.ServersName + "/" + request.GameToken;
        TextAsset userDataTa = Resources.Load(filePath) as TextAsset;
        Debug.Log((userDataTa == null).ToString() + "  " + filePath);
        int Ticker = Tools.GetIntTime(Tools.Now());

        UserData user = JsonMapper.ToObject<UserData>(userDataTa.text);
        user.ListToDictionary();
        user.attribute[106] = Tools.GetIntTime(Tools.Now());
        UserPool.Add(deviceID, user);
        response.user = user;
        finalData = PackageBuilder.Encode<Response_GameEnter>(response);

    }


    /// <summary>
    /// Echoes the requested name; userName on the pooled user is not changed here.
    /// </summary>
    public void Request_Naming(string deviceID, Request_Naming request, out int errorCode, out byte[] finalData)
    {

        Response_Naming response = new Response_Naming();
        errorCode = 0;
        response.name = request.name;
        finalData = PackageBuilder.Encode<Response_Naming>(response);
    }


    /// <summary>
    /// Records a sign-in and pays the configured reward for that day. Type 2 stamps attribute 133.
    /// Any other type stamps 132 and stores the day count in 95.
    /// </summary>
    public void Request_SignReward(string deviceID, Request_SignReward request, out int errorCode, out byte[] finalData)
    {
        UserData user = UserPool[deviceID];
        Response_SignReward response = new Response_SignReward();
        errorCode = 0;
        response.days = request.days;
        response.type = request.type;
        response.ticker = Tools.GetIntTime(Tools.Now());
        if (request.type == 2)
        {
            user.attribute[133] = response.ticker;
        }
        else
        {
            user.attribute[132] = response.ticker;
            user.attribute[95] = request.days;
        }
        //发放签到奖励
        PropInfo prop = Game.Data.GetSignRewardConfigs(DateTime.Now)[request.days - 1].reward;
        response.reward = new List<PropData>();
        PropData propData = new PropData();
        propData.propID = prop.ID;
        propData.lastNumber = prop.amount;
        response.reward.Add(propData);
        user.PropUpdate(response.reward);
        finalData = PackageBuilder.Encode<Response_SignReward>(response);
    }

    /// <summary>
    /// Charges event 122's prop cost and then overwrites the user's terrain flag attributes with
    /// the requested values.
    /// </summary>
    public void Request_TerrianChange(string deviceID, Request_TerrianChange request, out int errorCode, out byte[] finalData)
    {
        UserData User = UserPool[deviceID];
        Response_TerrianChange response = new Response_TerrianChange();
        errorCode = 0;
        EventConfig eventCfg = Game.Data.GetEventConfig(122);
        // Every cost entry is checked before anything changes. One shortfall sets 3, and the user
        // keeps both props and flags.
        foreach (int key in eventCfg.propCost.Keys)
        {
            if (!User.PropCheck(key, eventCfg.propCost[key]))
            {
                errorCode = 3;
            }
        }
        if (errorCode == 0)
        {
            response.terrians = new Dictionary<int, int>();
            // The loop walks the enum from TerrianFlagWood to TerrianFlagEarth by integer value,
            // so every value in that range is treated as a flag. A flag absent from
            // request.terrians is written as 0, because TryGetValue leaves value at its default.
            for (int flag = (int)UserAttribute.TerrianFlagWood; flag <= (int)UserAttribute.TerrianFlagEarth; flag++)
            {
                int value;
                request.terrians.TryGetValue(flag, out value);
                User.attribute[flag] = value;
                response.terrians.Add(flag, value);
            }
            // The cost becomes negative deltas that are both applied and returned. For example, a
            // cost of {1: 50} becomes prop 1 with lastNumber -50.
            response.reward = PropChanges(eventCfg.propCost, -1);
            User.PropUpdate(response.reward);
        }
        finalData = PackageBuilder.Encode<Response_TerrianChange>(response);
    }

    /// <summary>A config's props as the changes a reply carries in lastNumber: sign 1 gives them, -1 takes them.</summary>
    List<PropData> PropChanges(Dictionary<int, int> props, int sign)
    {
        List<PropData> changes = new List<PropData>();
        foreach (int key in props.Keys)
        {
            PropData prop = new PropData();
            prop.propID = key;
            // For example, props {5: 20, 6: 3} with sign -1 yield (5, -20) and (6, -3), in the
            // dictionary's enumeration order.
            prop.lastNumber = sign * props[key];
            changes.Add(prop);
        }
        return changes;
    }

    /// <summary>
    /// For each requested event ID, in request order, answers the limitAmount of its event count
    /// config. The value comes from config alone, not from the user's history. A missing event or
    /// count config yields 0 instead of failing, and a duplicate ID appears twice.
    /// </summary>
    public void Request_LeftAmount(string deviceID, Request_LeftAmount request, out int errorCode, out byte[] finalData)
    {
        Response_LeftAmount response = new Response_LeftAmount();
        errorCode = 0;
        response.eventIDs = new List<uint>();
        response.amounts = new List<uint>();
        foreach (uint eventID in request.eventIDs)
        {
            EventConfig eventCfg = Game.Data.GetEventConfig((int)eventID);
            EventCountConfig countCfg = eventCfg == null ? null : Game.Data.GetEventCountConfig(eventCfg.countConfigID);
            response.eventIDs.Add(eventID);
            response.amounts.Add(countCfg == null ? 0 : (uint)countCfg.limitAmount);
        }
        finalData = PackageBuilder.Encode<Response_LeftAmount>(response);
    }

    /// <summary>
    /// Pays event 107's reward at most once per calendar day. Attribute 107 holds the last payout
    /// time, with 0 meaning no payout yet. Otherwise Tools.GetTime turns the stored number back
    /// into a DateTime whose date is compared with today's. A command ID other than 107, or a
    /// payout already made today, gives 6.
    /// </summary>
    public void Request_SalaryReward(string deviceID, Request_CommandEnd request, out int errorCode, out byte[] finalData)
    {
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        response.commandID = request.commandID;
        errorCode = 0;
        if (request.commandID != 107)
        {
            errorCode = 6;
        }
        else if (User.attribute[107] != 0 && Tools.GetTime(User.attribute[107].ToString()).Date == Tools.Now().Date)
        {
            errorCode = 6;
        }
        if (errorCode == 0)
        {
            User.attribute[107] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[107];
            response.reward = PropChanges(Game.Data.GetEventConfig(107).propReward, 1);
            User.PropUpdate(response.reward);
        }
        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    /// <summary>
    /// Returns the pooled task list as it stands; it can be null if nothing has set it.
    /// </summary>
    public void Request_TaskData(string deviceID, Request_TaskData request, out int errorCode, out byte[] finalData)
    {

        Response_TaskData response = new Response_TaskData();
        errorCode = 0;

        UserData user = UserPool[deviceID];
        response.tasks = user.tasks;
        finalData = PackageBuilder.Encode<Response_TaskData>(response);

    }
    /// <summary>
    /// Issues one random task from event 127's candidates that the user does not hold yet. With
    /// none left, the reply carries 3 and no task.
    /// </summary>
    public void Request_TaskNew(string deviceID, Request_TaskNew request, out int errorCode, out byte[] finalData)
    {

        Response_TaskNew response = new Response_TaskNew();
        errorCode = 0;

        UserData user = UserPool[deviceID];
        if (user.tasks == null)
        {
            user.tasks = new List<OneTaskData>();
        }
        // The royal missions (type2 1) that event 127 hands out and the user doesn't hold yet.
        List<EventConfig> missions = Game.Data.GetEventConfigs(127).FindAll(o => o.type2 == 1 && user.tasks.Find(t => t.ID == o.eventID) == null);
        if (missions.Count == 0)
        {
            errorCode = 3;
        }
        if (errorCode == 0)
        {
            response.task = new OneTaskData();
            // Unity's int Random.Range excludes the upper bound, so the index lies in 0..Count-1.
            // leftAmount -1 marks the task open. TaskStart and TaskEnd refuse a task whose
            // leftAmount is 0, which TaskEnd sets on completion. A finished task stays in the
            // list, so the filter above keeps skipping it.
            response.task.ID = missions[UnityEngine.Random.Range(0, missions.Count)].eventID;
            response.task.leftAmount = -1;
            user.tasks.Add(response.task);
        }

        finalData = PackageBuilder.Encode<Response_TaskNew>(response);

    }
    /// <summary>
    /// Starts a held, unfinished task by writing the start time under the task's own ID in
    /// user.attribute. An unknown or finished task gives 2, and one that is already running (a
    /// nonzero entry) gives 6.
    /// </summary>
    public void Request_TaskStart(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        Response_CommandStart response = new Response_CommandStart();
        response.commandID = request.commandID;
        errorCode = 0;

        UserData user = UserPool[deviceID];
        OneTaskData task = user.tasks == null ? null : user.tasks.Find(o => o.ID == request.commandID);
        if (task == null || task.leftAmount == 0)
        {
            errorCode = 2;
        }
        else if (user.attribute.ContainsKey(task.ID) && user.attribute[task.ID] != 0)
        {
            errorCode = 6;
        }
        if (errorCode == 0)
        {
            // The Dictionary indexer setter adds the key when it is missing, so no ContainsKey
            // step is needed before writing.
            user.attribute[task.ID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)user.attribute[task.ID];
        }

        finalData = PackageBuilder.Encode<Response_CommandStart>(response);

    }
    /// <summary>
    /// Finishes a running task. An unknown or finished task gives 2, and one that was never
    /// started, or whose entry is 0, gives 6.
    /// </summary>
    public void Request_TaskEnd(string deviceID, Request_CommandEnd request, out int errorCode, out byte[] finalData)
    {

        Response_CommandEnd response = new Response_CommandEnd();
        response.commandID = request.commandID;
        errorCode = 0;

        UserData user = UserPool[deviceID];
        OneTaskData task = user.tasks == null ? null : user.tasks.Find(o => o.ID == request.commandID);
        if (task == null || task.leftAmount == 0)
        {
            errorCode = 2;
        }
        else if (!user.attribute.ContainsKey(task.ID) || user.attribute[task.ID] == 0)
        {
            errorCode = 6;
        }
        // Unless fast is nonzero, the task must have run its configured time. GameEvent.TimeCost
        // is given the stored start. If now minus startTicker is below timeCost, the end is
        // refused with 3 and the task keeps running.
        if (errorCode == 0 && request.fast == 0)
        {
            GameEvent gEvent = new GameEvent(task.ID, 0);
            gEvent.TimeCost(user.attribute[task.ID]);
            if (Tools.GetIntTime(Tools.Now()) - gEvent.startTicker < gEvent.timeCost)
            {
                errorCode = 3;
            }
        }
        if (errorCode == 0)
        {
            // Resetting the start time and setting leftAmount to 0 finishes the task for good.
            // Then the event's propReward is paid as positive deltas.
            user.attribute[task.ID] = 0;
            task.leftAmount = 0;
            response.reward = PropChanges(Game.Data.GetEventConfig(task.ID).propReward, 1);
            user.PropUpdate(response.reward);
        }

        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);

    }
    #region Prop
    /// <summary>
    /// Unlocks a prop the user does not own yet by exchanging props as the exchange config for that
    /// prop ID says. Owning it already gives 5, and a missing prop or exchange config gives 2.
    /// </summary>
    public void Request_PropUnlock(string deviceID, Request_PropUnlock request, out int errorCode, out byte[] finalData)
    {

        Response_PropUnlock response = new Response_PropUnlock();
        response.propID = request.propID;
        errorCode = 0;

        UserData User = UserPool[deviceID];
        PropConfig propCfg = Game.Data.GetPropConfig((int)request.propID);
        ExchangeConfig exCfg = Game.Data.GetExchangeConfig((int)request.propID);
        if (User.package.props.ContainsKey((int)request.propID))
        {
            errorCode = 5;
        }
        if (errorCode == 0)
        {
            if (propCfg == null || exCfg == null)
            {
                errorCode = 2;
            }
        }
        if (errorCode == 0)
        {
            // The gain is listed first and the payment second. For example, exchanging 200 of prop
            // 3 into 1 of prop 40 yields (40, +1) then (3, -200), and both go through PropUpdate
            // together.
            response.reward = new List<PropData>();
            PropData propData = new PropData();
            propData.propID = exCfg.to.propID;
            propData.lastNumber = exCfg.to.propAmount;
            response.reward.Add(propData);
            PropData propData1 = new PropData();
            propData1.propID = exCfg.form.propID;
            propData1.lastNumber = -exCfg.form.propAmount;
            response.reward.Add(propData1);
            if (exCfg.keepFrom == 0)
            {
                int amount = User.PropAmount(exCfg.form.propID) - exCfg.form.propAmount;
                ExchangeConfig exCfg2 = Game.Data.GetExchangeConfig(exCfg.form.propID);
                if (exCfg2 != null && amount > 0)
                {
                    PropData propData2 = new PropData();
                    propData2.propID = exCfg.form.propID;
                    propData2.lastNumber = -amount;
                    PropData propData3 = new PropData();
                    propData3.propID = exCfg2.to.propID;
                    propData3.propAmount = amount * exCfg2.to.propAmount;

                }
            }

            User.PropUpdate(response.reward);
        }




        finalData = PackageBuilder.Encode<Response_PropUnlock>(response);

    }
    /// <summary>
    /// Advances an owned prop by one step using the upgrade config for request.level + 1, so level
    /// 3 reads the config for level 4. The step lands on the prop's attribute 1, which PropReset
    /// sets back to 1. A missing config or an unowned prop gives 2.
    /// </summary>
    public void Request_PropUpgrade(string deviceID, Request_PropUpgrade request, out int errorCode, out byte[] finalData)
    {

        Response_PropUpgrade response = new Response_PropUpgrade();
        response.propID = request.propID;
        response.level = request.level;
        errorCode = 0;

        UserData User = UserPool[deviceID];
        PropData propData = User.package.props.ContainsKey((int)request.propID) ? User.package.props[(int)request.propID] : null;
        ArtifactUpgradeConfig cfg = Game.Data.GetArtifactUpgradeConfig((int)request.propID, (int)request.level + 1);
        if (cfg == null || propData == null)
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {
            response.reward = new List<PropData>();
            // Each upgrade cost entry is negated into a delta. For example, {2: 300} becomes (2,
            // -300), and PropUpdate receives the list after attribute 1 is raised.
            foreach (int key in cfg.upgradeCost.Keys)
            {
                PropData prop1 = new PropData();
                prop1.propID = key;
                prop1.lastNumber = -cfg.upgradeCost[key];
                response.reward.Add(prop1);
            }
            propData.attribute[1] += 1;
            User.PropUpdate(response.reward);


        }
        finalData = PackageBuilder.Encode<Response_PropUpgrade>(response);

    }
    /// <summary>
    /// Puts an owned prop's attribute 1 back to 1, with nothing taken or returned. The reply reuses
    /// Response_PropUpgrade and echoes the request; an unowned prop gives 2.
    /// </summary>
    public void Request_PropReset(string deviceID, Request_PropUpgrade request, out int errorCode, out byte[] finalData)
    {

        Response_PropUpgrade response = new Response_PropUpgrade();
        response.propID = request.propID;
        response.level = request.level;
        errorCode = 0;
        UserData User = UserPool[deviceID];
        if (!User.package.props.ContainsKey((int)request.propID))
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {
            User.package.props[(int)request.propID].attribute[1] = 1;
        }

        finalData = PackageBuilder.Encode<Response_PropUpgrade>(response);

    }


    /// <summary>
    /// Echoes the requested equipment list; nothing is stored on the user here.
    /// </summary>
    public void Request_EquipmentChange(string deviceID, Request_EquipmentChange request, out int errorCode, out byte[] finalData)
    {

        Response_EquipmentChange response = new Response_EquipmentChange();
        errorCode = 0;
        response.equipments = request.equipments;


        UserData User = UserPool[deviceID];

        finalData = PackageBuilder.Encode<Response_EquipmentChange>(response);

    }

    #endregion

    #region Shop & Lottery
    /// <summary>
    /// Grants the shop event's propReward as positive deltas, with the shop ID echoed as commandID.
    /// An unknown shop ID gives 2.
    /// </summary>
    public void Request_ShopBuy(string deviceID, Request_ShopBuy request, out int errorCode, out byte[] finalData)
    {

        Response_CommandEnd response = new Response_CommandEnd();
        response.commandID = request.shopID;
        errorCode = 0;
        UserData User = UserPool[deviceID];

        EventConfig evt = Game.Data.GetEventConfig((int)request.shopID);
        if (evt == null)
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {


            response.reward = new List<PropData>();

            foreach (int key in evt.propReward.Keys)
            {
                PropData prop = new PropData();
                prop.propID = key;
                prop.lastNumber = evt.propReward[key];
                // propAmount is the expected total after the gain, computed before PropUpdate
                // runs. For example, holding 30 and receiving 20 reports lastNumber 20 and
                // propAmount 50.
                prop.propAmount = User.PropAmount(key) + prop.lastNumber;
                response.reward.Add(prop);

            }
            User.PropUpdate(response.reward);
        }

        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);

    }

    /// <summary>
    /// Builds order data for the charge config of goodsID, in the form the chosen payment route
    /// takes. An unknown goods ID gives 2 and no order data.
    /// </summary>
    public void Request_GoodsOrderInfo(string deviceID, Request_GoodsOrderInfo request, out int errorCode, out byte[] finalData)
    {
        Response_GoodsOrderInfo response = new Response_GoodsOrderInfo();
        response.platform = request.platform;
        response.orderType = request.orderType;
        response.goodsID = request.goodsID;
        errorCode = 0;
        ChargeConfig chargeCfg = Game.Data.GetChargeConfig(request.goodsID);
        if (chargeCfg == null)
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {
            //新订单, 支付由手机完成
            string orderNo = Guid.NewGuid().ToString("N");
            // The "N" Guid format gives 32 hex digits without hyphens, used as the order number.
            // Alipay gets a query string; for a price of 6 it reads
            // out_trade_no=<no>&total_amount=6&body=<config ID>.
            if ((ServerPayType)request.orderType == ServerPayType.Alipay)
            {
                response.orderData = "out_trade_no=" + orderNo + "&total_amount=" + chargeCfg.price + "&body=" + chargeCfg.ID;
            }
            else
            {
                // Any other order type gets a WeChat-style order serialized as JSON. total_fee is
                // the price times 100, so a price of 6 becomes 600. The order number doubles as
                // prepayid, and a second Guid serves as nonce_str.
                WechatOrder order = new WechatOrder();
                order.appid = Manager_SDK.WxAppID;
                order.mch_id = Manager_SDK.WxPartnerID;
                order.nonce_str = Guid.NewGuid().ToString("N");
                order.attach = chargeCfg.ID.ToString();
                order.total_fee = chargeCfg.price * 100;
                order.out_trade_no = orderNo;
                order.prepayid = orderNo;
                order.timestamp = Tools.GetIntTime(Tools.Now()).ToString();
                response.orderData = JsonMapper.ToJson(order);
            }
        }
        finalData = PackageBuilder.Encode<Response_GoodsOrderInfo>(response);
    }

    public void Request_ExchangeCode(string deviceID, Request_ExchangeCode request, out int errorCode, out byte[] finalData)
    {
        // The code is echoed back and errorCode is fixed before encoding.
        Response_ExchangeCode response = new Response_ExchangeCode();
        response.code = request.code;
        // The local server issues no codes.
        errorCode = 2;
        finalData = PackageBuilder.Encode<Response_ExchangeCode>(response);
    }

    /// <summary>
    /// A free draw: stamps attribute 116 with the draw time, creating the key if it is absent. It
    /// then gives a random prop from config group 25. The reply's ticker is that stamp.
    /// </summary>
    public void Request_LotteryFree(string deviceID, Request_LotteryBuy request, out int errorCode, out byte[] finalData)
    {
        Response_LotteryBuy response = new Response_LotteryBuy();

        errorCode = 0;
        UserData User = UserPool[deviceID];
        if (User.attribute.ContainsKey(116) && User.attribute[116] != 0)
        {
            DateTime LastTime = Tools.GetTime(User.attribute[116].ToString());
            int day =(Tools.Now()-LastTime).Days;
            

        }
        if (errorCode == 0)
        {
            if (!User.attribute.ContainsKey(116))
            {
                User.attribute.Add(116, 0);
            }
            User.attribute[116] = Tools.GetIntTime(Tools.Now());
            response.ticker = User.attribute[116];
            List<PropConfig> props = Game.Data.GetPropConfigs(25);
            // Unity's int Random.Range excludes the maximum, so ID runs from 0 to Count-1 and
            // amount is 1, 2 or 3. Group 25 must not be empty, since index 0 of an empty list
            // throws.
            int ID = UnityEngine.Random.Range(0, props.Count);
            int amount = UnityEngine.Random.Range(1, 4);
            PropData prop1 = new PropData();
            prop1.propID = props[ID].ID;
            prop1.lastNumber = amount;
            response.reward = new List<PropData>();
            response.reward.Add(prop1);
            User.PropUpdate(response.reward);

        }

        finalData = PackageBuilder.Encode<Response_LotteryBuy>(response);

    }

    /// <summary>
    /// Draws request.amount prizes from one pool built by concatenating groups 25, 24 and 23. Each
    /// draw is uniform over the pool, so a group's share follows its size: with 5, 3 and 2 entries,
    /// group 25 wins half the draws on average.
    /// </summary>
    public void Request_LotteryBuy(string deviceID, Request_LotteryBuy request, out int errorCode, out byte[] finalData)
    {
        Response_LotteryBuy response = new Response_LotteryBuy();
        response.amount = request.amount;
        errorCode = 0;
        UserData User = UserPool[deviceID];

        if (errorCode == 0)
        {
            //抽奖，返回结果
            List<PropConfig> allLottery = new List<PropConfig>();
            List<PropConfig> lotteryP = Game.Data.GetPropConfigs(25);
            List<PropConfig> lotteryW = Game.Data.GetPropConfigs(24);
            List<PropConfig> lotteryC = Game.Data.GetPropConfigs(23);
            for (int i = 0; i < lotteryP.Count; i++)
            {
                allLottery.Add(lotteryP[i]);
            }
            for (int i = 0; i < lotteryW.Count; i++)
            {
                allLottery.Add(lotteryW[i]);
            }
            for (int i = 0; i < lotteryC.Count; i++)
            {
                allLottery.Add(lotteryC[i]);
            }
            response.reward = new List<PropData>();
            // Each draw gives 1 to 3 of the picked prop. The same prop can come up more than once
            // and is then listed once per draw. With amount 0 the loop is skipped.
            for (int i = 0; i < request.amount; i++)
            {
                int ID = UnityEngine.Random.Range(0, allLottery.Count);
                int amount = UnityEngine.Random.Range(1, 4);
                PropData prop1 = new PropData();
                prop1.propID = allLottery[ID].ID;
                prop1.lastNumber = amount;
                response.reward.Add(prop1);
            }
            // After the draws, 1000 of prop 13 is appended to every reply.
            PropData diamond = new PropData();
            diamond.propID = 13;
            diamond.lastNumber = 1000;
            response.reward.Add(diamond);

            User.PropUpdate(response.reward);



            PropData ticket = new PropData();
            ticket.propID = 1;

            User.PropUpdate(new List<PropData> { ticket });
        }


        finalData = PackageBuilder.Encode<Response_LotteryBuy>(response);

    }

    /// <summary>
    /// Echoes lotteryID with no history entries.
    /// </summary>
    public void Request_LotteryHistory(string deviceID, Request_LotteryHistory request, out int errorCode, out byte[] finalData)
    {

        Response_LotteryHistory response = new Response_LotteryHistory();
        response.lotteryID = request.lotteryID;
        errorCode = 0;

        UserData User = UserPool[deviceID];
        finalData = PackageBuilder.Encode<Response_LotteryHistory>(response);

    }
    #endregion

    #region activity


    /// <summary>
    /// Checks each requested activity against its settings and returns parallel lists of IDs and
    /// result codes in request order. An unknown activity gives 2, one outside its start–end window
    /// gives 3, and otherwise 0.
    /// </summary>
    public void Request_ActivityUnlock(string deviceID, Request_ActivityUnlock request, out int errorCode, out byte[] finalData)
    {
        Response_ActivityUnlock response = new Response_ActivityUnlock();
        errorCode = 0;
        response.activityIDs = new List<int>();
        response.resultCodes = new List<uint>();
        UserData User = UserPool[deviceID];
        List<uint> unlockIDs = new List<uint>();
        List<uint> joinIDs = new List<uint>();
        for (int i = 0; i < request.activityIDs.Count; i++)
        {
            response.activityIDs.Add(request.activityIDs[i]);
            response.resultCodes.Add(0);
            ActivitySettingConfig activityData = Game.Data.GetActivitySettingConfig(request.activityIDs[i]);
            if (activityData == null)
            {
                response.resultCodes[i] = 2;
                continue;
            }
            // Start and end times are stored as numbers and read back through
            // Tools.GetTime(value.ToString()), the same conversion other handlers use for stored
            // tickers.
            if (Tools.GetTime(activityData.startTime.ToString()) > Tools.Now())
            {
                response.resultCodes[i] = 3;
                continue;
            }
            if (Tools.GetTime(activityData.endTime.ToString()) < Tools.Now())
            {
                response.resultCodes[i] = 3;
                continue;
            }
            if (response.resultCodes[i] == 0)
            {
                unlockIDs.Add((uint)request.activityIDs[i]);
            }
            // An activity that passed and lists no task aims is joined at once. Failed ones leave
            // through continue, so joinIDs holds only IDs that are also in unlockIDs.
            if (activityData.taskAims.Count == 0)
            {
                joinIDs.Add((uint)request.activityIDs[i]);
            }

        }

        // NewActivity receives the whole unlocked batch in one call, and JoinActivity then runs
        // once per ID.
        if (unlockIDs.Count > 0)
        {
            User.NewActivity(unlockIDs);
        }
        if (joinIDs.Count > 0)
        {
            for (int i = 0; i < joinIDs.Count; i++)
            {
                User.JoinActivity(joinIDs[i]);
            }
        }

        finalData = PackageBuilder.Encode<Response_ActivityUnlock>(response);
    }

    //检测完成条件
    public void Request_ActivityJoin(string deviceID, Request_ActivityJoin request, out int errorCode, out byte[] finalData)
    {
        // Joins each requested activity whose task aims the user's records meet. Result codes come
        // back per ID: 2 for an unknown activity, 3 for an unmet aim.
        Response_ActivityJoin response = new Response_ActivityJoin();
        errorCode = 0;
        response.activityIDs = new List<int>();
        response.resultCodes = new List<uint>();

        UserData User = UserPool[deviceID];
        List<uint> joinList = new List<uint>();
        for (int i = 0; i < request.activityIDs.Count; i++)
        {
            response.activityIDs.Add(request.activityIDs[i]);
            response.resultCodes.Add(0);
            ActivitySettingConfig activityData = Game.Data.GetActivitySettingConfig(request.activityIDs[i]);
            if (activityData == null)
            {
                response.resultCodes[i] = 2;
                continue;
            }
            // Each aim needs a record of the same type. When M is nonzero, progress comes from
            // User.CheckProcess; otherwise it comes from record.T, and either must reach N. For
            // example, M 0 and N 10 with record.T 7 fails, while T 10 passes. The first failing
            // aim stops the loop, and an activity with no aims joins directly.
            foreach (TaskAim taskAim in activityData.taskAims)
            {
                RecordData record = User.records.Find(o => (int)o.type == taskAim.type);
                if (record == null)
                {
                    response.resultCodes[i] = 3;

                }
                else
                {
                    if (taskAim.M != 0)
                    {
                        if (User.CheckProcess(taskAim) < taskAim.N)
                        {
                            response.resultCodes[i] = 3;


                        }
                    }
                    else
                    {
                        if (record.T < taskAim.N)
                        {
                            response.resultCodes[i] = 3;
                        }
                    }
                }

                if (response.resultCodes[i] != 0)
                {
                    break;
                }
            }
            if (response.resultCodes[i] == 0)
            {
                User.JoinActivity((uint)request.activityIDs[i]);
                joinList.Add((uint)request.activityIDs[i]);
            }


        }
        // activitys stays null when nothing joined. Otherwise it holds the User.activitys entries
        // found by ID after JoinActivity, in join order.
        if (joinList.Count > 0)
        {
            response.activitys = new List<ActivityData>();
            for (int i = 0; i < joinList.Count; i++)
            {
                response.activitys.Add(User.activitys.Find(o => o.ID == joinList[i]));
            }
        }


        finalData = PackageBuilder.Encode<Response_ActivityJoin>(response);
    }

    //检测完成条件

    public void Request_ActivityRewardBuy(string deviceID, Request_ActivityReward request, out int errorCode, out byte[] finalData)
    {
        // Buys an activity reward. An unknown activity gives 2, and a cost that PropCheck finds
        // uncovered gives 3.
        Response_ActivityReward response = new Response_ActivityReward();
        errorCode = 0;
        response.activityID = request.activityID;
        response.rewardID = request.rewardID;

        UserData User = UserPool[deviceID];
        ActivitySettingConfig cfg = Game.Data.GetActivitySettingConfig((int)request.activityID);
        PropData cost = null;
        Dictionary<int, int> reward = null;
        if (cfg == null)
        {
            errorCode = 2;

        }
        else
        {
            reward = Game.Data.GetActivityRewardConfigReward((int)request.activityID, (int)request.rewardID);

            cost = Game.Data.GetActivityRewardConfigCost((int)request.activityID, (int)request.rewardID);
        }

        //检测条件
        if (errorCode == 0 && cost != null)
        {

            if (!User.PropCheck(cost.propID, cost.propAmount))
            {
                errorCode = 3;
            }


        }
        if (errorCode == 0)
        {
            //奖励
            response.reward = new List<PropData>();
            // The cost goes first as a negative delta, followed by the reward deltas. For example,
            // cost (13, 50) with reward {5: 2} gives (13, -50) then (5, +2). ActivityReward
            // records the claim before PropUpdate applies the props.
            PropData p = new PropData();
            p.propID = cost.propID;
            p.lastNumber = -cost.propAmount;
            response.reward.Add(p);
            foreach (int key in reward.Keys)
            {
                PropData prop = new PropData();
                prop.propID = key;
                prop.lastNumber = reward[key];
                response.reward.Add(prop);


            }
            User.ActivityReward(request.activityID, request.rewardID);

            User.PropUpdate(response.reward);

        }
        finalData = PackageBuilder.Encode<Response_ActivityReward>(response);

    }
    //检测完成条件

    public void Request_ActivityRewardSign(string deviceID, Request_ActivityReward request, out int errorCode, out byte[] finalData)
    {
        // Claims one reward group of an activity the user holds, one group per calendar day. A
        // missing config, missing activity or missing group gives 2.
        Response_ActivityReward response = new Response_ActivityReward();
        errorCode = 0;
        response.activityID = request.activityID;
        response.rewardID = request.rewardID;
        UserData User = UserPool[deviceID];
        ActivitySettingConfig cfg = Game.Data.GetActivitySettingConfig((int)request.activityID);

        ActivityData actData = null;
        RewardGroup rg = null;
        Dictionary<int, int> reward = null;
        if (cfg == null)
        {
            errorCode = 2;

        }
        else
        {

            reward = Game.Data.GetActivityRewardConfigReward((int)request.activityID, (int)request.rewardID);

        }
        actData = User.activitys.Find(o => o.ID == request.activityID);
        if (actData == null)
        {
            errorCode = 2;
        }
        else
        {
            rg = actData.rewardGroup.Find(o => o.ID == request.rewardID);
        }
        if (rg == null)
        {
            errorCode = 2;
        }
        //检测条件
        if (errorCode == 0)
        {
            // A group whose complete value is nonzero is already taken, which gives 5. Otherwise
            // the first incomplete group decides: none left gives 4. When that group has a
            // predecessor, the predecessor's complete value is read as a time, and a claim on the
            // same date gives 4. For example, with complete values [t1, t2, 0], index is 2 and a
            // t2 from today blocks the claim.
            if (rg.complete != 0)
            {//已完成

                errorCode = 5;
            }
            else
            {
                int index = actData.rewardGroup.FindIndex(o => o.complete == 0);
                if (index == -1)
                {//已完成
                    errorCode = 4;

                }
                else
                {
                    //当天领取过
                    if (index > 0)
                    {

                        DateTime lastTime = Tools.GetTime(actData.rewardGroup[index - 1].complete.ToString());

                        if (lastTime.Date == Tools.Now().Date)
                        {
                            errorCode = 4;

                        }

                    }


                }
            }
        }

        if (errorCode == 0)
        {
            //奖励
            response.reward = new List<PropData>();
            Dictionary<uint, uint> rewards = new Dictionary<uint, uint>();
            // Each reward entry becomes a positive delta in the reply and is applied through
            // PropUpdate.
            foreach (int key in reward.Keys)
            {
                rewards.Add((uint)key, (uint)reward[key]);
                PropData prop = new PropData();
                prop.propID = key;
                prop.lastNumber = reward[key];
                response.reward.Add(prop);



            }

            User.PropUpdate(response.reward);

        }
        finalData = PackageBuilder.Encode<Response_ActivityReward>(response);

    }

    //检测条件
    public void Request_ActivityReward(string deviceID, Request_ActivityReward request, out int errorCode, out byte[] finalData)
    {
        // Pays an activity reward once its task aim is met, judged as in ActivityJoin. A record of
        // the aim's type must exist. Then CheckProcess (when M is nonzero) or record.T (otherwise)
        // must reach N, or the reply carries 3. A missing config or aim gives 2.
        Response_ActivityReward response = new Response_ActivityReward();
        errorCode = 0;
        response.activityID = request.activityID;
        response.rewardID = request.rewardID;
        UserData User = UserPool[deviceID];
        ActivitySettingConfig cfg = Game.Data.GetActivitySettingConfig((int)request.activityID);

        TaskAim taskAim = null;
        Dictionary<int, int> reward = null;
        if (cfg == null)
        {
            errorCode = 2;

        }
        else
        {
            taskAim = Game.Data.GetActivityRewardConfigTaskAim((int)request.activityID, (int)request.rewardID);
            reward = Game.Data.GetActivityRewardConfigReward((int)request.activityID, (int)request.rewardID);
        }

        if (taskAim == null)
        {

            errorCode = 2;
        }
        else
        {
            RecordData record = User.records.Find(o => (int)o.type == taskAim.type);
            if (record == null)
            {
                errorCode = 3;

            }
            if (record != null)
            {
                if (taskAim.M != 0)
                {

                    if (User.CheckProcess(taskAim) < taskAim.N)
                    {
                        errorCode = 3;
                    }
                }
                else
                {
                    if (record.T < taskAim.N)
                    {
                        errorCode = 3;
                    }
                }
            }


        }

        if (errorCode == 0)
        {
            //奖励
            response.reward = new List<PropData>();
            foreach (int key in reward.Keys)
            {
                PropData prop = new PropData();
                prop.propID = key;
                prop.lastNumber = reward[key];
                response.reward.Add(prop);
            }
            // The claim is recorded on the user first, then the reward deltas are applied.
            User.ActivityReward(request.activityID, request.rewardID);
            User.PropUpdate(response.reward);
        }
        finalData = PackageBuilder.Encode<Response_ActivityReward>(response);

    }
    //检测条件
    public void Request_ActivityComplete(string deviceID, Request_ActivityComplete request, out int errorCode, out byte[] finalData)
    {
        // Completes an activity for the user only after its end time has passed. Before that the
        // reply carries 3, and an unknown activity gives 2.
        Response_ActivityComplete response = new Response_ActivityComplete();
        errorCode = 0;
        response.activityID = request.activityID;
        UserData User = UserPool[deviceID];
        ActivitySettingConfig cfg = Game.Data.GetActivitySettingConfig((int)request.activityID);
        if (cfg == null)
        {
            errorCode = 2;
        }
        else
        {
            if (Tools.GetTime(cfg.endTime.ToString()) > Tools.Now())
            {//还在进行中
                errorCode = 3;
            }

        }
        if (errorCode == 0)
        {
            User.ActivityComplete(request.activityID);
        }

        finalData = PackageBuilder.Encode<Response_ActivityComplete>(response);

    }
    #endregion

    //战斗
    #region battle
    public void Request_BattleData(string deviceID, Request_BattleData request, out int errorCode, out byte[] finalData)
    {

        // Replies with an empty battle data response. The pool lookup still requires the device to
        // have entered the game.
        UserData User = UserPool[deviceID];
        Response_BattleData response = new Response_BattleData();
        errorCode = 0;

        finalData = PackageBuilder.Encode<Response_BattleData>(response);

    }

    public void Request_BattleJoin(string deviceID, Request_BattleJoin request, out int errorCode, out byte[] finalData)
    {

        // Echoes the chosen heroes and field ID.
        UserData User = UserPool[deviceID];
        Response_BattleJoin response = new Response_BattleJoin();
        response.heros = request.heros;
        response.fieldID = request.fieldID;
        errorCode = 0;

        finalData = PackageBuilder.Encode<Response_BattleJoin>(response);

    }
    public void Request_BattleDetail(string deviceID, Request_BattleDetail request, out int errorCode, out byte[] finalData)
    {

        // Builds a one-player battle under the requested battle ID, holding only the requesting
        // user's ID and name.
        UserData User = UserPool[deviceID];
        Response_BattleDetail response = new Response_BattleDetail();
        response.battleID = request.battleID;
        response.battle = new BattleGame();
        response.battle.battleID = request.battleID;
        response.battle.players = new List<RoomPlayer>();
        RoomPlayer player = new RoomPlayer();
        player.ID = User.userID;
        player.name = User.userName;
        response.battle.players.Add(player);
        errorCode = 0;

        finalData = PackageBuilder.Encode<Response_BattleDetail>(response);

    }


    public void Request_BattleVideo(string deviceID, Request_BattleVideo request, out int errorCode, out byte[] finalData)
    {

        // An empty response.
        UserData User = UserPool[deviceID];
        Response_BattleVideo response = new Response_BattleVideo();
        errorCode = 0;

        finalData = PackageBuilder.Encode<Response_BattleVideo>(response);

    }


    public void Request_BattleEnd(string deviceID, Request_BattleEnd request, out int errorCode, out byte[] finalData)
    {



        // An empty response; no battle result is applied to the user.
        UserData User = UserPool[deviceID];
        Response_BattleEnd response = new Response_BattleEnd();
        errorCode = 0;


        finalData = PackageBuilder.Encode<Response_BattleEnd>(response);
    }

    #endregion

    public void Request_RankData(string deviceID, Request_RankData request, out int errorCode, out byte[] finalData)
    {
        // Fills a 100-entry ranking for the requested type, with the user's own ID at every place.
        // Rank a + 1 scores 10000 - 100a, so rank 1 has 10000, rank 2 has 9900 and rank 100 has
        // 100. The user's own rank is reported as 1.
        UserData User = UserPool[deviceID];
        Response_RankData response = new Response_RankData();
        response.type = request.type;
        response.rank = 1;
        response.datas=new List<RankData>();
        for (int a = 0; a < 100; a++)
        {
            RankData data = new RankData();
            data.ID = User.userID;
            data.rank = a + 1;
            data.number = 10000 - a * 100;
            response.datas.Add(data);
        }

        errorCode = 0;

        finalData = PackageBuilder.Encode<Response_RankData>(response);
    }

    public void Request_WZXCLevelUp(string deviceID, Request_WZXCLevelUp request, out int errorCode, out byte[] finalData)
    {
        // Levels one of the four attributes tied to props 9 to 12. attribute = propID - 9 + 30
        // maps props 9 to 12 onto level slots 30 to 33, with experience 10 higher and value 20
        // higher, the layout CreateRole builds. Any other prop ID gives 6.
        UserData User = UserPool[deviceID];
        Response_WZXCLevelUp response = new Response_WZXCLevelUp();
        response.propID = request.propID;
        errorCode = 0;
        if (request.propID != 9 && request.propID != 10 && request.propID != 12 && request.propID != 11)
        {
            errorCode = 6;
        }
        if (errorCode == 0)
        {

            int attribute = (int)request.propID - 9 + 30;
            WZXCAttributeConfig cfg = Game.Data.GetWZXCAttributeConfig((int)request.propID, (int)request.level + 1);
            // The config comes from request.level + 1. With enough experience, the level rises by
            // one, the cost is subtracted and the value slot takes the new value. For example,
            // prop 10 with 250 in attribute 41 and cfg.exp 200 raises attribute 31 by one and
            // leaves 50. Too little experience changes nothing and still replies with 0.
            if (User.attribute[attribute + 10] >= cfg.exp)
            {
                User.attribute[attribute]++;
                User.attribute[attribute + 10] -= cfg.exp;
                User.attribute[attribute + 20] = cfg.value;
                response.prop = new PropData();
                response.prop.propID = (int)request.propID;
                response.prop.propAmount = User.attribute[attribute + 10];
                response.prop.lastNumber = -cfg.value;
                response.level = (uint)User.attribute[attribute];
            }
        }


        finalData = PackageBuilder.Encode<Response_WZXCLevelUp>(response);
    }

    public void Request_PhysicalReward(string deviceID, Request_PhysicalReward request, out int errorCode, out byte[] finalData)
    {
        // Turns time elapsed on the timer in attribute 102 into points on attribute 4, which is
        // mirrored as prop 8.
        UserData User = UserPool[deviceID];
        Response_PhysicalReward response = new Response_PhysicalReward();
        errorCode = 0;

        GameEvent gEvent = new GameEvent(102, 0);
        gEvent.TimeCost(User.attribute[102]);
        int time = (int)(Tools.Now() - gEvent.startTime).TotalSeconds;
        if (time < gEvent.timeCost)
        {
            errorCode = 3;
        }
        if (errorCode == 0)
        {
            // count is the number of whole timeCost periods in the elapsed seconds, and the timer
            // advances by exactly that many periods, so the remainder carries over. For example,
            // with timeCost 300 and 750 s elapsed, 2 points are paid, the timer moves 600 s and
            // 150 s remain. Less than one period gives 3 above.
            int count = time / gEvent.timeCost;
            User.attribute[102] += count * gEvent.timeCost;
            User.attribute[4] += count;
            response.physical = new PropData();
            response.physical.propID = 8;
            response.physical.lastNumber = count;
            response.physical.propAmount = User.attribute[4];
            response.physicalRewardTime = (uint)User.attribute[102];
            User.PropUpdate(new List<PropData> { response.physical });
        }


        finalData = PackageBuilder.Encode<Response_PhysicalReward>(response);
    }

    public void Request_PhysicalEventStart(string deviceID, Request_PhysicalEventStart request, out int errorCode, out byte[] finalData)
    {

        // Starts one of events 110 to 113 for 30 physical points from attribute 4. Another event
        // ID, or an event already running, gives 6; fewer than 30 points gives 3.
        UserData User = UserPool[deviceID];
        Response_PhysicalEventStart response = new Response_PhysicalEventStart();
        errorCode = 0;
        response.eventID = request.eventID;
        int cost = 30;
        if (request.eventID != 110 && request.eventID != 113 && request.eventID != 112 && request.eventID != 111)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.eventID))
            {
                if (User.attribute[(int)request.eventID] != 0)
                {
                    errorCode = 6;
                }
            }

        }


        if (errorCode == 0)
        {
            if (User.attribute[4] < cost)
            {
                errorCode = 3;
            }
        }

        if (errorCode == 0)
        {
            response.physicalRewardTime = 0;
            // The attribute 102 timer restarts only when this spend takes the points from at or
            // above maxPhysical to below it. If maxPhysical is 120, spending from 130 to 100
            // stamps the timer and returns the time. Spending from 160 to 130, or from 100 to 70,
            // leaves it and returns 0.
            if (User.attribute[4] >= Game.Data.ExtraSet.maxPhysical && User.attribute[4] - cost < Game.Data.ExtraSet.maxPhysical)
            {
                User.attribute[102] = Tools.GetIntTime(Tools.Now());
                response.physicalRewardTime = (uint)User.attribute[102];
            }

            User.attribute[4] -= cost;
            response.physical = new PropData();
            response.physical.propID = 8;
            response.physical.propAmount = User.attribute[4];
            response.physical.lastNumber = -cost;
            User.PropUpdate(new List<PropData> { response.physical });
            // The event's attribute may be missing for a user loaded from an older file, so it is
            // created before the start time is written.
            if (!User.attribute.ContainsKey((int)request.eventID))
            {
                User.attribute.Add((int)request.eventID, 0);
            }
            User.attribute[(int)request.eventID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.eventID];
        }
        finalData = PackageBuilder.Encode<Response_PhysicalEventStart>(response);

    }

    public void Request_PhysicalEventEnd(string deviceID, Request_PhysicalEventEnd request, out int errorCode, out byte[] finalData)
    {

        // Ends a running event from 110 to 113. An unknown ID, or an event with no start time,
        // gives 6; ending fewer than 5 GetIntTime units after the start gives 3.
        UserData User = UserPool[deviceID];
        Response_PhysicalEventEnd response = new Response_PhysicalEventEnd();
        errorCode = 0;
        response.eventID = request.eventID;
        if (request.eventID != 110 && request.eventID != 113 && request.eventID != 112 && request.eventID != 111)
        {
            errorCode = 6;
        }
        else
        {
            if (User.attribute.ContainsKey((int)request.eventID))
            {
                if (User.attribute[(int)request.eventID] == 0)
                {
                    errorCode = 6;
                }
            }
            else
            {
                errorCode = 6;
            }

        }

        if (errorCode == 0)
        {
            int eventCost = 5;
            if (Tools.GetIntTime(Tools.Now()) - User.attribute[(int)request.eventID] < eventCost)
            {

                errorCode = 3;
            }

        }
        if (errorCode == 0)
        {
            // The start time is reset to 0 before the reward is built, so a second end request for
            // the same run gives 6.
            User.attribute[(int)request.eventID] = 0;

            response.reward = new List<PropData>();
            int wzzx = 0;
            // The event picks which of props 9 to 12 is passed to WZXCExperience with 50.
            // propAmount then reads the matching experience slot propID - 9 + 40; for example,
            // prop 11 reads attribute 42.
            switch ((UserAttribute)(int)request.eventID)
            {
                case UserAttribute.TimeFish:
                    wzzx = 11;
                    break;
                case UserAttribute.TimeHunt:
                    wzzx = 10;
                    break;
                case UserAttribute.TimeRead:
                    wzzx = 12;
                    break;
                case UserAttribute.TimeKongFu:
                    wzzx = 9;
                    break;
            }
            Debug.Log("Request_PhysicalEventEnd");
            //奖励
            PropData prop = new PropData();
            prop.propID = wzzx;
            prop.lastNumber = 50;
            response.reward.Add(prop);
            User.WZXCExperience(response.reward);
            prop.propAmount = User.attribute[prop.propID - 9 + 40];


        }
        finalData = PackageBuilder.Encode<Response_PhysicalEventEnd>(response);
    }
    public void Request_PhysicalBuy(string deviceID, Request_PhysicalBuy request, out int errorCode, out byte[] finalData)
    {



        // Adds 60 to attribute 4, with nothing taken in this handler. The +60 is mirrored as a
        // prop 8 delta whose propAmount is the new total.
        UserData User = UserPool[deviceID];
        Response_PhysicalBuy response = new Response_PhysicalBuy();
        errorCode = 0;
        User.attribute[4] += 60;
        response.reward = new List<PropData>();
        PropData prop = new PropData();
        prop.propID = 8;
        prop.lastNumber = 60;
        prop.propAmount = User.attribute[4];
        response.reward.Add(prop);
        User.PropUpdate(response.reward);



        finalData = PackageBuilder.Encode<Response_PhysicalBuy>(response);
    }


    public void Request_ProceedingStart(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Starts command 114 by stamping its start time. Another ID, or 114 with a nonzero start
        // time, gives 6.
        UserData User = UserPool[deviceID];
        Response_CommandStart response = new Response_CommandStart();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 114)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.commandID))
            {
                if (User.attribute[(int)request.commandID] != 0)
                {
                    errorCode = 6;
                }
            }

        }

        if (errorCode == 0)
        {
            if (!User.attribute.ContainsKey((int)request.commandID))
            {
                User.attribute.Add((int)request.commandID, 0);
            }
            User.attribute[(int)request.commandID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.commandID];
        }
        finalData = PackageBuilder.Encode<Response_CommandStart>(response);

    }

    public void Request_ProceedingEnd(string deviceID, Request_CommandEnd request, out int errorCode, out byte[] finalData)
    {

        // The only condition here is the command ID. The start time is reset to 0 and 100 of prop
        // 2 is paid.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 114)
        {
            errorCode = 6;


        }


        if (errorCode == 0)
        {
            User.attribute[(int)request.commandID] = 0;
            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 2;
            prop.lastNumber = 100;
            response.reward.Add(prop);
            User.PropUpdate(response.reward);

        }
        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_CommandStart(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Starts commands 200 to 212, which share two slots: 200–202 use attribute 91 and 203–212
        // use 92. A busy slot (nonzero) or an ID outside the range gives 6. On start, the slot
        // holds the command ID and the command's own attribute holds the start time; for example,
        // 205 sets attribute 92 to 205 and attribute 205 to now.
        UserData User = UserPool[deviceID];
        Response_CommandStart response = new Response_CommandStart();
        errorCode = 0;
        response.commandID = request.commandID;
        int opernationID = 0;
        if (request.commandID >= 200 && request.commandID <= 212)
        {
            if (request.commandID <= 202)
            {
                opernationID = 91;
                if (User.attribute[91] != 0)
                {
                    errorCode = 6;
                }

            }
            else
            {
                opernationID = 92;
                if (User.attribute[92] != 0)
                {
                    errorCode = 6;
                }
            }

        }
        else
        {
            errorCode = 6;

        }

        if (errorCode == 0)
        {
            User.attribute[opernationID] = (int)request.commandID;
            if (!User.attribute.ContainsKey((int)request.commandID))
            {
                User.attribute.Add((int)request.commandID, 0);
            }
            User.attribute[(int)request.commandID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.commandID];
        }
        finalData = PackageBuilder.Encode<Response_CommandStart>(response);
    }

    public void Request_CommandEnd(string deviceID, Request_CommandEnd request, out int errorCode, out byte[] finalData)
    {

        // Ends a command from 200 to 212 when its slot is busy. It resets both the slot and the
        // command's start time and pays 100 of prop 2. An idle slot or an ID outside the range
        // gives 6.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        int opernationID = 0;
        if (request.commandID >= 200 && request.commandID <= 212)
        {
            if (request.commandID <= 202)
            {
                opernationID = 91;
                if (User.attribute[91] == 0)
                {
                    errorCode = 6;
                }

            }
            else
            {
                opernationID = 92;
                if (User.attribute[92] == 0)
                {
                    errorCode = 6;
                }
            }

        }
        else
        {
            errorCode = 6;

        }

        if (errorCode == 0)
        {
            User.attribute[opernationID] = 0;
            User.attribute[(int)request.commandID] = 0;
            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 2;
            prop.lastNumber = 100;
            response.reward.Add(prop);
            User.PropUpdate(response.reward);
        }

        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_DiscoverStart(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Starts command 115 unless its stored start time is nonzero; another ID gives 6.
        UserData User = UserPool[deviceID];
        Response_CommandStart response = new Response_CommandStart();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 115)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.commandID))
            {
                if (User.attribute[(int)request.commandID] != 0)
                {
                    errorCode = 6;
                }
            }

        }

        if (errorCode == 0)
        {
            if (!User.attribute.ContainsKey((int)request.commandID))
            {
                User.attribute.Add((int)request.commandID, 0);
            }
            User.attribute[(int)request.commandID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.commandID];
        }

        finalData = PackageBuilder.Encode<Response_CommandStart>(response);
    }

    public void Request_DiscoverEnd(string deviceID, Request_CommandEnd request, out int errorCode, out byte[] finalData)
    {

        // Ends 115 only when a start time is stored, then resets it and pays 100 of prop 2. A
        // missing or zero entry gives 6.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 115)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.commandID))
            {
                if (User.attribute[(int)request.commandID] == 0)
                {
                    errorCode = 6;
                }

            }
            else
            {
                errorCode = 6;
            }

        }


        if (errorCode == 0)
        {

            User.attribute[(int)request.commandID] = 0;
            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 2;
            prop.lastNumber = 100;
            response.reward.Add(prop);
            User.PropUpdate(response.reward);

        }
        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_SoldierEmploye(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Allows command 117 once per calendar day. The last use is read back with Tools.GetTime
        // and compared by date, and a same-day repeat gives 6. Otherwise the time is stamped and
        // 10 of prop 7 are given, the prop that PropCreate spends.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 117)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.commandID))
            {
                if (User.attribute[(int)request.commandID] != 0)
                {
                    DateTime LastTime = Tools.GetTime(User.attribute[(int)request.commandID].ToString());
                    if (LastTime.Date == Tools.Now().Date)
                    {
                        errorCode = 6;

                    }
                }


            }

        }


        if (errorCode == 0)
        {
            if (!User.attribute.ContainsKey((int)request.commandID))
            {
                User.attribute.Add((int)request.commandID, 0);
            }
            User.attribute[(int)request.commandID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.commandID];
            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 7;
            prop.lastNumber = 10;
            response.reward.Add(prop);

            User.PropUpdate(response.reward);
        }

        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_SoldierTraining(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Same daily rule as SoldierEmploye, applied to command 118, also paying 10 of prop 7.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        if (request.commandID != 118)
        {
            errorCode = 6;

        }
        else
        {
            if (User.attribute.ContainsKey((int)request.commandID))
            {
                if (User.attribute[(int)request.commandID] != 0)
                {
                    DateTime LastTime = Tools.GetTime(User.attribute[(int)request.commandID].ToString());
                    if (LastTime.Date == Tools.Now().Date)
                    {
                        errorCode = 6;

                    }
                }


            }

        }


        if (errorCode == 0)
        {
            if (!User.attribute.ContainsKey((int)request.commandID))
            {
                User.attribute.Add((int)request.commandID, 0);
            }
            User.attribute[(int)request.commandID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[(int)request.commandID];
            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 7;
            prop.lastNumber = 10;
            response.reward.Add(prop);

            User.PropUpdate(response.reward);
        }

        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_PropCreate(string deviceID, Request_CommandStart request, out int errorCode, out byte[] finalData)
    {

        // Starts production for an event configured at position 93 or 94; other positions give 6.
        // The position attribute records the event ID and the event's own attribute records its
        // start time, while 10 of prop 7 are spent. For example, event 300 at position 93 sets
        // attribute 93 to 300 and attribute 300 to now.
        UserData User = UserPool[deviceID];
        Response_CommandEnd response = new Response_CommandEnd();
        errorCode = 0;
        response.commandID = request.commandID;
        EventConfig eventCfg = Game.Data.GetEventConfig((int)request.commandID);
        if (eventCfg.positionID != 94 && eventCfg.positionID != 93)
        {
            errorCode = 6;
        }

        if (errorCode == 0)
        {
            User.attribute[eventCfg.positionID] = eventCfg.eventID;
            if (!User.attribute.ContainsKey(eventCfg.eventID))
            {
                User.attribute.Add(eventCfg.eventID, 0);
            }
            User.attribute[eventCfg.eventID] = Tools.GetIntTime(Tools.Now());
            response.ticker = (uint)User.attribute[eventCfg.eventID];


            response.reward = new List<PropData>();
            PropData prop = new PropData();
            prop.propID = 7;
            prop.lastNumber = -10;
            response.reward.Add(prop);

            User.PropUpdate(response.reward);
        }
        finalData = PackageBuilder.Encode<Response_CommandEnd>(response);
    }

    public void Request_PropReward(string deviceID, Request_PropReward request, out int errorCode, out byte[] finalData)
    {
        // Collects the output of events 93, 94, 103 or 104; other events give 6.
        UnityEngine.Debug.Log("Request_PropReward: " + request.eventID);
        UserData User = UserPool[deviceID];
        Response_PropReward response = new Response_PropReward();
        errorCode = 0;
        response.eventID = request.eventID;
        EventConfig eventCfg = Game.Data.GetEventConfig((int)request.eventID);
        if (eventCfg.eventID != 94 && eventCfg.eventID != 93 && eventCfg.eventID != 104 && eventCfg.eventID != 103)
        {

            errorCode = 6;

        }

        if (errorCode == 0)
        {
            // For 93 or 94, the attribute holds the event ID that PropCreate stored, and that
            // event's start-time key is removed before the position goes back to 0. Continuing the
            // example, attribute 300 is removed and attribute 93 becomes 0. Events 103 and 104
            // instead stamp their own attribute with the collection time.
            if (eventCfg.eventID == 94 || eventCfg.eventID == 93)
            {
                int operationID = User.attribute[eventCfg.eventID];
                if (User.attribute.ContainsKey(operationID))
                {
                    User.attribute.Remove(operationID);
                }
            }
            if (eventCfg.eventID == 104 || eventCfg.eventID == 103)
            {
                User.attribute[eventCfg.eventID] = Tools.GetIntTime(Tools.Now());
            }
            else
            {
                User.attribute[eventCfg.eventID] = 0;
            }

            response.reward = new List<PropData>();


            foreach (int key in eventCfg.propReward.Keys)
            {
                PropData prop = new PropData();
                prop.propID = key;
                prop.lastNumber = eventCfg.propReward[key];
                response.reward.Add(prop);
            }
            User.PropUpdate(response.reward);

        }
        finalData = PackageBuilder.Encode<Response_PropReward>(response);
    }
    public void Request_PropRecycle(string deviceID, Request_PropRecycle request, out int errorCode, out byte[] finalData)
    {

        // Removes propAmount of a prop; if PropCheck fails, the reply carries 2.
        UserData User = UserPool[deviceID];
        Response_PropRecycle response = new Response_PropRecycle();
        errorCode = 0;
        response.propID = request.propID;
        response.propAmount = request.propAmount;
        if (!User.PropCheck((int)request.propID, (int)request.propAmount))
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {
            PropData prop = new PropData();
            prop.propID = (int)request.propID;
            prop.lastNumber = -(int)request.propAmount;
            response.reward = new List<PropData> { prop };
            User.PropUpdate(response.reward);
            // Once the remaining amount is 0 or less, the package entry itself is dropped.
            if (User.PropAmount(prop.propID) <= 0)
            {
                User.package.props.Remove(prop.propID);
            }
        }

        finalData = PackageBuilder.Encode<Response_PropRecycle>(response);
    }

    public void Request_HeroTreate(string deviceID, Request_HeroTreate request, out int errorCode, out byte[] finalData)
    {
        // Echoes heroID.
        Response_HeroTreate response = new Response_HeroTreate();
        errorCode = 0;
        response.heroID = request.heroID;

        finalData = PackageBuilder.Encode<Response_HeroTreate>(response);
    }

    public void Request_MailList(string deviceID, Request_MailList request, out int errorCode, out byte[] finalData)
    {
        // Returns the pooled mail list as it stands.
        UserData User = UserPool[deviceID];
        Response_MailList response = new Response_MailList();
        errorCode = 0;
        response.mails = User.mails;
        finalData = PackageBuilder.Encode<Response_MailList>(response);
    }
    public void Request_MailRead(string deviceID, Request_MailRead request, out int errorCode, out byte[] finalData)
    {

        // Marks the mail as read. An unknown ID is ignored and still answered with 0.
        UserData User = UserPool[deviceID];
        Response_MailRead response = new Response_MailRead();
        errorCode = 0;
        response.ID = request.ID;
        MailData mailData = User.mails.Find(o => o.ID == request.ID);
        if (mailData != null)
        {
            mailData.readed = 1;
        }
        finalData = PackageBuilder.Encode<Response_MailRead>(response);
    }

    public void Request_MailReward(string deviceID, Request_MailReward request, out int errorCode, out byte[] finalData)
    {

        // Pays a mail's props once. rewarded is set to 1 before paying, so a repeat claim returns
        // 0 with no reward. Each attached propAmount becomes a positive lastNumber delta, and an
        // unknown mail gives 2.
        UserData User = UserPool[deviceID];
        Response_MailReward response = new Response_MailReward();
        errorCode = 0;
        response.ID = request.ID;
        MailData mailData = User.mails.Find(o => o.ID == request.ID);
        if (mailData != null)
        {
            if (mailData.rewarded == 0)
            {
                mailData.rewarded = 1;
                if (mailData.props != null)
                {
                    response.reward = new List<PropData>();
                    foreach (PropData mailProp in mailData.props)
                    {
                        PropData prop = new PropData();
                        prop.propID = mailProp.propID;
                        prop.lastNumber = mailProp.propAmount;
                        response.reward.Add(prop);
                    }
                }
                User.PropUpdate(response.reward);
            }

        }
        else
        {
            errorCode = 2;
        }



        finalData = PackageBuilder.Encode<Response_MailReward>(response);
    }

    public void Request_MailDelete(string deviceID, Request_MailDelete request, out int errorCode, out byte[] finalData)
    {

        // Deletes a mail unless it carries props not yet collected, which gives 6; an unknown ID
        // gives 2. A mail without props, or one already rewarded, is removed from the pooled list.
        UserData User = UserPool[deviceID];
        Response_MailDelete response = new Response_MailDelete();
        errorCode = 0;

        response.ID = request.ID;
        MailData mailData = User.mails.Find(o => o.ID == request.ID);
        if (mailData != null)
        {
            Debug.Log(mailData.ID + "  " + (mailData.props != null) + "   " + (mailData.readed == 0));
            if (mailData.props != null && mailData.rewarded == 0)
            {
                errorCode = 6;
            }

        }
        else
        {
            errorCode = 2;
        }
        if (errorCode == 0)
        {
            User.mails.Remove(mailData);
        }



        finalData = PackageBuilder.Encode<Response_MailDelete>(response);
    }




    public void Request_GuildCreate(string deviceID, Request_GuildCreate request, out int errorCode, out byte[] finalData)
    {

        // An empty response; no guild is created on the user.
        UserData User = UserPool[deviceID];
        Response_GuildCreate response = new Response_GuildCreate();
        errorCode = 0;





        finalData = PackageBuilder.Encode<Response_GuildCreate>(response);

    }

    public void Request_GuildJoin(string deviceID, Request_GuildJoin request, out int errorCode, out byte[] finalData)
    {

        // Echoes guildID.
        UserData User = UserPool[deviceID];
        Response_GuildJoin response = new Response_GuildJoin();
        response.guildID = request.guildID;
        errorCode = 0;





        finalData = PackageBuilder.Encode<Response_GuildJoin>(response);
    }

    public void Request_GuildNotice(string deviceID, Request_GuildNotice request, out int errorCode, out byte[] finalData)
    {

        // An empty response.
        UserData User = UserPool[deviceID];
        Response_GuildNotice response = new Response_GuildNotice();
        errorCode = 0;


        finalData = PackageBuilder.Encode<Response_GuildNotice>(response);
    }

    public void Request_GuildOperater(string deviceID, Request_GuildOperater request, out int errorCode, out byte[] finalData)
    {

        // Echoes operaterID.
        UserData User = UserPool[deviceID];
        Response_GuildOperater response = new Response_GuildOperater();
        response.operaterID = request.operaterID;
        errorCode = 0;


        finalData = PackageBuilder.Encode<Response_GuildOperater>(response);
    }

}
