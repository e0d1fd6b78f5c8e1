/*
 * Menu button for one panel: Init sets a localized label and the normal look, and clicks report
 * the list index. While subscribed to the player's update events, a notice image shows whether
 * that panel has something new.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Button : Item_General
{
    public Image[] mImg;
    public Text[] mText;
    public Button mBtn;

    private PanelID myData;
    public Image mNotice;
    private PlayerData player;
    public override void Init(object obj)
    {
        myData = (PanelID)obj;
        
        // The player is cached here; UpdateStateOn and OnNoticeUpdate do nothing while it is null.
        player = UILogic.Instance.GetPlayer();
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB(index);
        });

        // Panels whose case is empty keep their current label text.
        switch (myData)
        {
            case PanelID.Panel_Master:
                mText[0].text = Game.Language.ConvertText("TaiShou");
                break;
            case PanelID.Panel_Guild:
                mText[0].text = Game.Language.ConvertText("LianMeng");
                break;
            case PanelID.Panel_Mail:
                mText[0].text = Game.Language.ConvertText("YouJian");
                break;
            case PanelID.Panel_Hero:
                mText[0].text = Game.Language.ConvertText("WuJiang");
                break;
            case PanelID.Panel_Equip:
                mText[0].text = Game.Language.ConvertText("BuDui");
                break;
            case PanelID.Panel_Battle:
                mText[0].text = Game.Language.ConvertText("ZhanBao");
                break;
            case PanelID.Panel_Collection:
                mText[0].text = Game.Language.ConvertText("ShouCang");
                break;
            case PanelID.Panel_Rank:
                mText[0].text = Game.Language.ConvertText("PaiHang");
                break;
            case PanelID.Panel_BackPack:
                mText[0].text = Game.Language.ConvertText("BeiBao");
                break;
            case PanelID.Panel_Aim:
                mText[0].text = Game.Language.ConvertText("RiLi");
                break;
            case PanelID.Panel_Task:
                mText[0].text = Game.Language.ConvertText("RenWu");
                break;
            case PanelID.Panel_Shop:
                mText[0].text = Game.Language.ConvertText("ShangCheng");
                break;
            case PanelID.Panel_Sign:
                mText[0].text = Game.Language.ConvertText("QianDao");
                break;
            case PanelID.Panel_Policy:
                break;
            case PanelID.Panel_Strategy:
                break;
            case PanelID.Panel_Office:
                break;
            case PanelID.Panel_Armory:
                break;
            case PanelID.Panel_Camp:
                break;
            case PanelID.Panel_Factory:
                break;
            case PanelID.Panel_Market:
                break;
            case PanelID.Panel_Suburbs:
                break;
            case PanelID.Panel_Farmland:
                break;
            case PanelID.Panel_Chat:
                break;
            case PanelID.Panel_Gate:
                break;
        }
        SetState(ItemState.Normal);
    }

    /// <summary>
    /// 设置按钮 新通知更新事件
    /// </summary>
    /// <param name="on">添加 还是 清除</param>
    public void UpdateStateOn(bool on)
    {
        // Each true call adds the handler once more, so calls should alternate; two true calls
        // make each event refresh twice and need two false calls to detach.
        if (player == null)
            return;
        if (on)
        {
            player.OnEventUpdate += OnNoticeUpdate;
            player.OnOtherUpdate += OnNoticeUpdate;
            // Refreshes at once so the notice is correct before any event arrives; the argument is
            // not read.
            OnNoticeUpdate(-1);
        }
        else
        {
            player.OnEventUpdate -= OnNoticeUpdate;
            player.OnOtherUpdate -= OnNoticeUpdate;
        }
    }

    /// <summary>
    /// 更新显示新通知
    /// </summary>
    /// <param name="eventID"></param>
    public void OnNoticeUpdate(int eventID)
    {
        // The notice is hidden first, so panels without a setting case, Chat and Guild included,
        // never show it. The eventID is not read; every call recomputes from the player's notice
        // flags.
        if (mNotice != null)
            mNotice.enabled = false;
        if (player == null || mNotice == null)
            return;
        switch (myData)
        {
            case PanelID.Panel_Master:
                mNotice.enabled =  player.EventNotice((int)UserAttribute.TimePolicy) || player.EventNotice((int)UserAttribute.TimeArmy);
                break;
            case PanelID.Panel_Mail:
                mNotice.enabled =  player.OtherNotice((int)Option.Mail);
                break;
            case PanelID.Panel_Hero:
                mNotice.enabled =  player.OtherNotice((int)Option.Hero);
                break;
            case PanelID.Panel_Equip:
                mNotice.enabled =  player.OtherNotice((int)Option.Prop);
                break;
            case PanelID.Panel_Battle:
                mNotice.enabled =  player.OtherNotice((int)Option.Battle);
                break;
            case PanelID.Panel_Collection:
                mNotice.enabled =  player.OtherNotice((int)Option.Collect) || player.OtherNotice((int)Option.Rank);
                break;
            case PanelID.Panel_Task:
                mNotice.enabled =  player.OtherNotice((int)Option.FaceDaily) || player.OtherNotice((int)Option.FaceTrack);
                break;
            case PanelID.Panel_Chat:
            case PanelID.Panel_Guild:
                break;
        }
    }
    /// <summary>
    /// Normal gets the normal text colour and sprite; every other state gets the highlight ones.
    /// </summary>
    public override void SetState(ItemState state)
    {
        this.state = state;
        if (state == ItemState.Normal)
        {
            mText[0].color =  ColorDefine.colorButtonNormalText;
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_Normal", mImg[0]);
        }
        else
        {
            mText[0].color = ColorDefine.colorButtonHighText;
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_Highlight", mImg[0]);
        }
    }
}
