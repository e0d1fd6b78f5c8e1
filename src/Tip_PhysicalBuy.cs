/*
 * Shows a popup for buying the physical resource with other props. It lists the current amount
 * against the maximum, a recovery countdown, the cost and reward, and the purchases left. Init can
 * run many times: it re-subscribes to the player's prop updates, restarts the one-second timer and
 * rebuilds every text, and it runs again after a successful purchase and whenever the physical
 * prop changes. OperaterClicked checks the purchases left and each cost before sending the
 * request; Recycle unsubscribes and stops the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Tip_PhysicalBuy : Tip_Base
{
    public CallbackWithInt removeCB;

    public Text[] mText;
    public Button[] mBtn;
    bool inited;

    PlayerData player;

    enum Operater
    {
        Confirm = 11,
        Cancel = 12
    }

    /// <summary>
    /// Both are looked up by event ID in the player's event list on each Init; the first drives the
    /// countdown and the second holds the purchase counts.
    /// </summary>
    GameEvent physicalEvent;
    GameEvent physicalBuyEvent;

    EventConfig eventConfig;

    DateTime startTime;

    public string aheadPart;

    public void Init()
    {
        // Stopping any running timer and unsubscribing the previous player before subscribing
        // again means repeated Init calls leave one handler and one timer.
        CancelInvoke();

        if (player != null)
        {
            player.OnPropUpdate -= PhysicalUpdate;
        }
        player = UILogic.Instance.GetPlayer();
        player.OnPropUpdate += PhysicalUpdate;

        physicalEvent = player.gameEvents.Find((GameEvent o) => { return o.eventID == (int)EventUpdateDefine.Physical; });
        physicalBuyEvent = player.gameEvents.Find((GameEvent o) => { return o.eventID == (int)EventUpdateDefine.BuyPhysical; });

        transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

        if (!inited)
        {
            inited = true;
            
            mBtn[0].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Cancel);
            });

            mBtn[1].onClick.AddListener(delegate
            {
                OperaterClicked((int)Operater.Confirm);
            });

            mText[0].color = Color.white;
            mText[1].color = Color.white;
            mText[2].color = Color.white;
            mText[3].color = Color.white;
            mText[4].color = ColorDefine.colorGrayText;
            mText[5].color = ColorDefine.colorGrayText;
        }

        mText[4].text = Game.Language.ConvertText("QuXiao");
        mText[5].text = Game.Language.ConvertText("GouMai");

		// 体力购买
		mText[0].text = "<Color=#291a10>" + Game.Language.ConvertText("GouMaiTiLi") + "</Color>";

        // aheadPart is kept so that TimeLeft can append the countdown to the same prefix every
        // second.
        aheadPart = Game.Language.ConvertText("TiLiZhi") + " " + player.PropAmount((int)PackageDefine.Physical) + "/" + Game.Data.ExtraSet.maxPhysical + " ";

        mText[1].text = "<Color=#fff3d4>" + aheadPart + "</Color>";
        // The countdown runs only while physical is below full; a delay of 0 fills the text at
        // once and then repeats every second.
        if (!player.PhysicalFull())
        {
            startTime = physicalEvent.startTime;
            InvokeRepeating("TimeLeft", 0, 1);
        }

        eventConfig = Game.Data.GetEventConfig((int)EventUpdateDefine.BuyPhysical);
        
        string consume = "<Color=#2a7600>";
        // Several cost entries are joined with no separator between them.
        foreach(var propID in eventConfig.propCost.Keys)
        {
            var propConfig = Game.Data.GetPropConfig(propID);
            consume += Game.Language.ConvertText(propConfig.name) + "*" + eventConfig.propCost[propID];
        }

        consume += "</Color>";

        string reward = "<Color=#2a7600>";
        foreach (var propID in eventConfig.propReward.Keys)
        {
            var propConfig = Game.Data.GetPropConfig(propID);
            reward += Game.Language.ConvertText(propConfig.name) + "*" + eventConfig.propReward[propID];
        }
        reward += "</Color>";

        mText[2].text = "<Color=#291a10>";
        mText[2].text += Game.Language.StringLoadValue(Game.Language.ConvertText("HuaQianGouMaiTiLi"), new List<string>() { consume, reward });
        mText[2].text += "</Color>";

        mText[3].text = "<Color=#291a10>";

        string leftCount = "<Color=#9c0000>" + physicalBuyEvent.currentAmount + "</Color>";
        mText[3].text += Game.Language.StringLoadValue(Game.Language.ConvertText("ShengYuCiShu"), new List<string>() { leftCount });

        mText[3].text += "</Color>";
    }

    public void OperaterClicked(int operater)
    {
        var op = (Operater)operater;
        switch (op)
        {
            case Operater.Cancel:   
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");

                if(removeCB != null)
                {
                    removeCB(operater);                    
                }

                Recycle();
                break;

            case Operater.Confirm:
                Controller.Instance.sound.PlayClickSound();

                // The purchases-left check applies only when maxAmount is above 1.
                if (physicalBuyEvent.maxAmount > 1 && physicalBuyEvent.currentAmount <= 0)
                {
                    BoardCast.Instance.BoardMessage("JinRiCiShuYiYongWan", BoardType.Self);
                    return;
                }

                // Every cost must be covered; the first prop that falls short is reported and no
                // request is sent.
                foreach (var propID in eventConfig.propCost.Keys)
                {
                    if (player.PropAmount(propID) < eventConfig.propCost[propID])
                    {
                        BoardCast.Instance.ShortOfResource(propID);
                        return;
                    }
                }

                UILogic.Instance.Request_PhysicalBuy(PhysicalBuy);
                break;

            default:
                break;
        }
    }

    public void PhysicalBuy(ArrayList parameters)
    {
        int error = (int)parameters[0];
        
        switch ((GenerError)error)
        {
            case GenerError.Success:
                // When parameters[1] is true, a reward popup is opened that shows the player's
                // last reward.
                if (((bool)parameters[1])) //是否获得奖励
                {
                    Transform parent = mBtn[1].transform;
                    Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parent, ResourceType.UI).GetComponent<Tip_PropReward>().Init(player.LastReward());
                }
                // Running Init again refreshes the amounts and purchases left after the purchase.
                Init();
                break;
        }
    }

    public override void Recycle()
    {
        base.Recycle();
        // If this handler stayed attached, prop updates would keep calling Init on a recycled tip.
        player.OnPropUpdate -= PhysicalUpdate;
        CancelInvoke();
        // Clearing removeCB means a later reuse starts without a leftover callback.
        removeCB = null;
    }

    public void PhysicalUpdate(int propID)
    {
        if (propID == (int)PackageDefine.Physical)
        {
            Init();
        }
    }

    public void TimeLeft()
    {
        if (physicalEvent.startTicker != 0)
        {
            // Runs only while startTicker is non-zero and shows the seconds left until timeCost
            // has passed since startTime. Example: a timeCost of 300 with 120 s elapsed shows 180.
            if ((Tools.Now() - startTime).TotalSeconds < physicalEvent.timeCost)
            {
                int left = physicalEvent.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;
                mText[1].text = "<Color=#fff3d4>" + aheadPart + "(" + Tools.TimeFormFullTime(left) + ")</Color>";
            }
        }
    }
}
