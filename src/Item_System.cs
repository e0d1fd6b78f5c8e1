/*
 * Menu button that opens a panel and carries a red-dot badge in mImg[2]. Init stores the player
 * and passes panelID, not the row index, to itemIntCB. UpdateStateOn(true) subscribes to the
 * player's two update events and refreshes the badge at once, and UpdateStateOn(false) removes
 * those handlers. Init must therefore run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_System : Item_General
{
    public Image[] mImg;
    public Button mBtn;

    SystemButtonInfo myData;
    PlayerData player;

    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
        }
        myData = obj as SystemButtonInfo;
        player = UILogic.Instance.GetPlayer();
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB((int)myData.panelID);
        });
        mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, myData.image, mImg[0]);
        mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Text, myData.text, mImg[1]);
        mImg[2].enabled = false;      
    }

    public void UpdateStateOn(bool on)
    {
        if (player == null)
        {
            return;
        }
        if (on)
        {
            // C# events keep duplicate handlers, so each true call needs a matching false call.
            player.OnEventUpdate += OnNoticeUpdate;
            player.OnOtherUpdate += OnNoticeUpdate;
            // The eventID argument is ignored, so -1 only triggers an immediate refresh.
            OnNoticeUpdate(-1);
        }
        else
        {
            player.OnEventUpdate -= OnNoticeUpdate;
            player.OnOtherUpdate -= OnNoticeUpdate;
        }
    }

    public void OnNoticeUpdate(int eventID)
    {
        mImg[2].enabled = false;
        if (player == null)
        {
            return;
        }
        // Panels not listed here always keep the badge hidden.
        switch (myData.panelID)
        {
            case PanelID.Panel_Master:
                mImg[2].enabled = player.EventNotice(107) || player.EventNotice(132) || player.OtherNotice((int)Option.Mail);
                break;
            case PanelID.Panel_Collection:
                mImg[2].enabled = player.OtherNotice(3) || player.OtherNotice(4);
                break;
            case PanelID.Panel_Aim:
                mImg[2].enabled = player.OtherNotice(7) || player.OtherNotice(8);
                break;
            case PanelID.Panel_Hero:
                mImg[2].enabled = player.OtherNotice(2) || player.OtherNotice(6);
                break;
        }
    }
}
