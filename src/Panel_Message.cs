/*
 * Drives a chat panel with world, guild and personal tabs. PageClicked styles the tabs, blocks the
 * guild tab when the player has no guild, and calls InitMessage to copy the player's stored
 * messages for that tab. For personal chat, InitMessage also builds up to five partner names,
 * keeping the active one last, and a sorted list of at most 20 messages per partner. MessageNew
 * merges pushed messages into this state, ChatClicked shows or reorders partners, and
 * OperationClicked sends input through UILogic, with MessageSend reporting failures. addName
 * carries a partner picked on another tab into the next personal rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Message : Panel
{
    public Text[] m_Text;
    public Image[] m_Img;
    public Button[] m_Btn;

    public InputField m_Input;

    public Item_PageList m_PageList;
    public Item_MessageList m_MessageList;
    public Item_PropList m_ChatList;
    public Item_PropList m_PersonalMessageList;

    /// <summary>
    /// Its height grows by 50 for each partner slot below five, starting from 420 at five names.
    /// </summary>
    public RectTransform mRect;

    /// <summary>
    /// Name to force into the partner list on the next personal rebuild; it is cleared once used.
    /// </summary>
    public string addName;
    /// <summary>
    /// Passed as ints to OperationClicked, which handles only Send and Close; Chat, Confirm and
    /// Cancel fall to the default branch.
    /// </summary>
    public enum Operater
    {
        Send = 1,
        Chat,
        Close = 10,
        Confirm,
        Cancel
    }

    /// <summary>
    /// Holds only the messages of the selected tab; InitMessage rebuilds it and MessageNew appends
    /// to it.
    /// </summary>
    public List<MessageData> messageDatas;
    /// <summary>
    /// Partner names, at most five, in display order, with the active chat always in the last slot.
    /// </summary>
    private List<string> personalNames;
    /// <summary>
    /// The player's own sent messages grouped by recipient; they are merged into each partner's
    /// list.
    /// </summary>
    private Dictionary<string, List<MessageData>> meToOtherDatas;
    /// <summary>
    /// Per-partner message lists that ChatClicked displays.
    /// </summary>
    private Dictionary<string, List<MessageData>> personalDatas;

    public MessageType selectMessageType;
    public int selectPersonIndex = 0;

    public override void InitPanel()
    {
        base.InitPanel();
        // Callbacks, listeners and collections are set up once, so reopening does not add
        // listeners twice.
        if (!inited)
        {
            m_PageList.itemIntCB = new CallbackWithInt(PageClicked);
            m_PageList.Init();

            m_MessageList.reachBotCB = new CallbackWithInt(MessageDisplayed);
            m_MessageList.itemIntCB = new CallbackWithInt(PlayerClicked);
            m_ChatList.itemIntCB = new CallbackWithInt(ChatClicked);
            // The chat list reports plain selections through the int overload and item actions
            // through the ArrayList overload.
            m_ChatList.itemArrCB = new CallbackWithArray(ChatClicked);

            m_Btn[0].onClick.AddListener(delegate ()
            {
                OperationClicked((int)Operater.Close);
            });

            m_Btn[1].onClick.AddListener(delegate ()
            {
                OperationClicked((int)Operater.Send);
            });

            messageDatas = new List<MessageData>();
            personalDatas = new Dictionary<string, List<MessageData>>();
            meToOtherDatas = new Dictionary<string, List<MessageData>>();
            personalNames = new List<string>();

            inited = true;
        }

        m_Text[0].text = Game.Language.ConvertText("FaSong");
        m_Text[1].text = "";
        // A fresh open drops any pending partner name.
        addName = "";
        // Type 0 is loaded before the first tab is clicked, and the click then loads again for
        // that tab's type.
        InitMessage(0);

        m_PageList.ItemClicked(0);
    }
    
    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public void PageClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        // Choosing the guild tab without a guild keeps its inactive look and shows a notice; the
        // current tab and its lists stay as they were.
        if (m_PageList.mMessageData[index] == MessageType.Guild && string.IsNullOrEmpty(player.guildID))
        {
            (m_PageList.csList[index] as Item_Page).mText[0].color = ColorDefine.colorBlackText;
            (m_PageList.csList[index] as Item_Page).mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_LiaoTian_0", (m_PageList.csList[index] as Item_Page).mImg[0]);
            BoardCast.Instance.BoardMessage("WeiJiaRuLianMeng", BoardType.Self);
            return;
        }

        // Every tab is restyled: the guild tab without a guild uses sprite 0, unselected tabs use
        // sprite 1 and the selected tab uses sprite 2.
        for (int i = 0; i < m_PageList.csList.Count; i++)
        {
            if (m_PageList.mMessageData[i] == MessageType.Guild && string.IsNullOrEmpty(player.guildID))
            {
                (m_PageList.csList[i] as Item_Page).mText[0].color = ColorDefine.colorBlackText;
                (m_PageList.csList[i] as Item_Page).mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_LiaoTian_0", (m_PageList.csList[i] as Item_Page).mImg[0]);
            }
            else if (i != index)
            {
                (m_PageList.csList[i] as Item_Page).mText[0].color = ColorDefine.colorButtonNormalText;
                (m_PageList.csList[i] as Item_Page).mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_LiaoTian_1", (m_PageList.csList[i] as Item_Page).mImg[0]);
            }
            else
            {
                (m_PageList.csList[i] as Item_Page).mText[0].color = ColorDefine.colorButtonHighText;
                (m_PageList.csList[i] as Item_Page).mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common, "Button_LiaoTian_2", (m_PageList.csList[i] as Item_Page).mImg[0]);
            }

        }

        selectMessageType = m_PageList.mMessageData[index];
        // All lists are hidden first, so only the ones for the new tab end up visible.
        m_MessageList.gameObject.SetActive(false);
        m_PersonalMessageList.gameObject.SetActive(false);
        m_ChatList.gameObject.SetActive(false);
        switch (selectMessageType)
        {
            case MessageType.World:
            case MessageType.Guild:
                m_MessageList.gameObject.SetActive(true);
                break;

            case MessageType.Personal:
                m_PersonalMessageList.gameObject.SetActive(true);
                m_ChatList.gameObject.SetActive(true);
                break;
        }

        InitMessage((int)selectMessageType);
    }

    /// <summary>
    /// Rebuilds the tab's data from player.messages; a type with no entry leaves messageDatas
    /// empty.
    /// </summary>
    public void InitMessage(int type)
    {
        messageDatas.Clear();

        if (player.messages.ContainsKey(type))
        {
            for (int i = 0; i < player.messages[type].Count; i++)
            {
                messageDatas.Add(player.messages[type][i]);
            }
        }

        if (type == (int)MessageType.Personal)
        {
            personalDatas.Clear();
            personalNames.Clear();
            meToOtherDatas.Clear();
            // Walks from the end backward and inserts each new name at the front, so the name of
            // the last message ends up last. For senders A, B, A, C in that order, the result is
            // B, A, C.
            for (int i = messageDatas.Count - 1; i >= 0; i--)
            {
                if (messageDatas[i].userID == player.ID)
                {
                    // For the player's own messages, the partner is the user named by the
                    // message's parameter.
                    string name = UILogic.Instance.GetUserName(messageDatas[i].parameter);
                    if (!meToOtherDatas.ContainsKey(name))
                    {
                        meToOtherDatas.Add(name, new List<MessageData>());
                    }
                    meToOtherDatas[name].Add(messageDatas[i]);
                    if (!personalNames.Contains(name))
                    {
                        personalNames.Insert(0, name);
                    }
                }
                else
                {
                    if (!personalNames.Contains(messageDatas[i].userName))
                    {
                        personalNames.Insert(0, messageDatas[i].userName);
                    }
                }
                // Stops at five names, so older messages are also left out of meToOtherDatas.
                if (personalNames.Count >= 5)
                    break;
            }

            // A name chosen on another tab is moved or appended to the end, which makes it the
            // active chat.
            if (!string.IsNullOrEmpty(addName))
            {
                if (personalNames.Contains(addName))
                {
                    personalNames.Remove(addName);
                    personalNames.Add(addName);
                }
                else
                {
                    // The front is dropped at five, so adding a name here keeps at most five
                    // entries.
                    if (personalNames.Count >= 5)
                    {
                        personalNames.RemoveAt(0);
                    }
                    personalNames.Add(addName);
                }
                addName = "";
            }

            for (int j = 0; j < personalNames.Count; j++)
            {
                // Each partner's list is their incoming messages plus the player's messages to
                // them, ordered by MessageData's own comparison and trimmed from the end to 20
                // entries; with 23, the last three after sorting are dropped.
                List<MessageData> msgs = messageDatas.FindAll(o => o.userName == personalNames[j]);
                if (meToOtherDatas.ContainsKey(personalNames[j]))
                {
                    for (int m = 0; m < meToOtherDatas[personalNames[j]].Count; m++)
                    {
                        msgs.Add(meToOtherDatas[personalNames[j]][m]);
                    }
                }
                msgs.Sort();
                if (msgs.Count > 20)
                {
                    while (msgs.Count > 20)
                    {
                        msgs.RemoveAt(msgs.Count - 1);
                    }
                }

                personalDatas.Add(personalNames[j], msgs);
            }

            if (personalNames.Count > 0)
            {
                List<object> data = new List<object>();
                for (int i = 0; i < personalNames.Count; i++)
                {
                    data.Add(personalNames[i]);
                }
                m_ChatList.Init(data);
                // Selects the last name, which is the active chat.
                m_ChatList.ItemClicked(personalNames.Count - 1);
            }
            else
            {
                // With no partners, the chat list is emptied.
                m_ChatList.Recycle();
            }
        }
        else
        {
            m_MessageList.Init(messageDatas);
            // An empty list counts as having reached the bottom, so the indicator in m_Img[0] is
            // hidden.
            if (messageDatas.Count == 0)
            {
                MessageDisplayed(1);
            }
        }
    }

    public void OperationClicked(int index)
    {
        Operater op = (Operater)index;
        switch (op)
        {
            case Operater.Send:
                Controller.Instance.sound.PlayClickSound();
                // Send reads m_Text[2]; if it is empty, a notice is shown and the input is kept.
                if (string.IsNullOrEmpty(m_Text[2].text))
                {
                    BoardCast.Instance.BoardMessage("QingShuRuXiaoXi", BoardType.Self);
                    return;
                }

                // A personal message needs a partner; the input is cleared before returning.
                if(selectMessageType == MessageType.Personal && personalNames.Count == 0)
                {
                    BoardCast.Instance.BoardMessage("QingXuanZheLiaoTianDuiXiang", BoardType.Self);
                    m_Input.text = "";
                    m_Text[2].text = "";
                    return;
                }

                // The outgoing text is the result of Game.Data.GetMaskString, not the raw input.
                string inputString = Game.Data.GetMaskString(m_Text[2].text);

                MessageData messageData = new MessageData();
                messageData.type = (int)selectMessageType;
                messageData.message = inputString;
                if (messageData.type == (int)MessageType.Guild)
                {
                    messageData.parameter = player.guildID;
                }
                else if (messageData.type == (int)MessageType.Personal)
                {
                    // Personal messages go to the user id of the last name, which is the active
                    // chat.
                    messageData.parameter = UILogic.Instance.GetUserID(this.personalNames[this.personalNames.Count - 1]);
                }
                UILogic.Instance.Request_MessageSend(messageData, MessageSend);
                // Input is cleared right after the request, before MessageSend reports any error.
                m_Input.text = "";
                m_Text[2].text = "";
                break;

            case Operater.Close:
                {
                    Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                    RemovePanel();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Handles a pushed message. A private message of the player's own is kept even when another tab
    /// is open; messages are added to messageDatas only while their tab is selected.
    /// </summary>
    public void MessageNew(MessageData msg)
    {
        Debug.Log("MessageNew: " + msg.type + "  " + msg.message + "  " + msg.userName + "  " + msg.parameter);
        if(msg.type == (int)MessageType.Personal)
        {
            // Personal messages count toward messageDatas only while the personal tab is shown.
            if (this.selectMessageType == MessageType.Personal)
            {
                this.messageDatas.Add(msg);
            }
            if (msg.userID == player.ID)
            {
                if (!this.meToOtherDatas.ContainsKey(msg.parameter))
                {
                    this.meToOtherDatas.Add(msg.parameter, new List<MessageData>());
                }
                this.meToOtherDatas[msg.parameter].Add(msg);
            }
            if (this.selectMessageType == MessageType.Personal)
            {
                // With no partners yet, clicking the personal tab again runs a full rebuild that
                // picks up this message.
                if (this.personalNames.Count == 0)
                {
                    m_PageList.ItemClicked(m_PageList.mMessageData.FindIndex(o => o == MessageType.Personal));
                }
                else
                {
                    int index = -1;
                    string chatName = "";
                    // The partner is the sender for incoming messages and the recipient's name for
                    // the player's own messages; otherwise chatName stays empty.
                    if (msg.parameter == player.ID)
                    {
                        chatName = msg.userName;
                    }
                    else if (msg.userID == player.ID)
                    {
                        chatName = UILogic.Instance.GetUserName(msg.parameter);
                    }
                    index = personalNames.FindIndex(o => o == chatName);
                    if (index != -1)
                    {
                        personalDatas[chatName].Add(msg);
                        // Only the active partner's visible list gets the new item, appended at
                        // its end.
                        if (index == this.personalNames.Count - 1)
                        {
                            if (m_PersonalMessageList.csList.Count > 0)
                            {
                                m_PersonalMessageList.AddItem(m_PersonalMessageList.csList.Count, msg);
                            }
                            else
                            {
                                m_PersonalMessageList.AddItem(0, msg);
                            }
                        }
                    }
                    else
                    {
                        // An unknown partner gets a list built the same way as in InitMessage,
                        // sorted and capped at 20.
                        List<MessageData> msgs = this.messageDatas.FindAll(o => o.userName == chatName);
                        if (meToOtherDatas.ContainsKey(chatName))
                        {
                            for (int j = 0; j < meToOtherDatas[chatName].Count; j++)
                            {
                                msgs.Add(meToOtherDatas[chatName][j]);
                            }
                        }
                        msgs.Sort();
                        if (msgs.Count > 20)
                        {
                            while (msgs.Count > 20)
                            {
                                msgs.RemoveAt(msgs.Count - 1);
                            }
                        }
                        if(personalDatas.ContainsKey(chatName))
                        {
                            personalDatas.Remove(chatName);
                        }
                        personalDatas.Add(chatName, msgs);
                        // New names go just before the last one, so the active chat stays last. At
                        // five names the front name is dropped first, leaving four, and the new
                        // name is inserted at 3, so [A,B,C,D,E] becomes [B,C,D,N,E].
                        if (this.personalNames.Count == 5)
                        {
                            personalNames.RemoveAt(0);
                            m_ChatList.RemoveItem(0);
                            personalNames.Insert(3, chatName);
                            m_ChatList.AddItem(3, chatName);
                        }
                        else if(this.personalNames.Count == 1)
                        {
                            // With one name, index 0 is also Count - 1, so the rule is the same.
                            personalNames.Insert(0, chatName);
                            m_ChatList.AddItem(0, chatName);
                        }
                        else
                        {
                            int insertIndex = this.personalNames.Count - 1;
                            personalNames.Insert(insertIndex, chatName);
                            m_ChatList.AddItem(insertIndex, chatName);
                        }

                        // Resizes the panel for the new count; with four names the height is 420 +
                        // 50 = 470.
                        this.mRect.sizeDelta = new Vector2(620, 420 + (5 - this.personalNames.Count) * 50);
                    }
                }
            }
        }
        else if (msg.type == (int)this.selectMessageType)
        {
            // Other message types are shown only when they match the selected tab, and the bool
            // from AddItem decides whether the bottom indicator hides.
            this.messageDatas.Add(msg);
            bool b = m_MessageList.AddItem(msg);
            MessageDisplayed(b ? 1 : 0);
        }
    }

    /// <summary>
    /// reachBot 1 hides m_Img[0]; any other value shows it.
    /// </summary>
    public void MessageDisplayed(int reachBot)
    {
        m_Img[0].gameObject.SetActive(reachBot != 1);
    }

    /// <summary>
    /// On world or guild tabs, clicking a message makes its sender addName and switches to the
    /// personal tab, where InitMessage moves that name into the active slot.
    /// </summary>
    public void PlayerClicked(int index)
    {
        if (this.selectMessageType != MessageType.Personal && this.messageDatas.Count > index)
        {
           this.addName = this.messageDatas[index].userName;
            m_PageList.ItemClicked(m_PageList.mMessageData.FindIndex(o => o == MessageType.Personal));
        }
    }

    /// <summary>
    /// Shows the chosen partner's stored messages and resizes the panel: five names give 420, two
    /// give 570.
    /// </summary>
    public void ChatClicked(int index)
    {
        string name = this.personalNames[index];
        Debug.Log("ChatClicked: " + index + "  " + name);
        List<object> datas = new List<object>();
        for (int i = 0; i < personalDatas[name].Count; i++)
        {
            datas.Add(personalDatas[name][i]);
        }
        m_PersonalMessageList.Init(datas);
        this.mRect.sizeDelta = new Vector2(620, 420 + (5 - this.personalNames.Count) * 50);
    }

    /// <summary>
    /// parameters[0] is the name index and [1] the action: 10 removes the name, 2 makes it the
    /// active chat, and other actions do nothing.
    /// </summary>
    public void ChatClicked(ArrayList parameters)
    {
        int index = (int)parameters[0];
        int type = (int)parameters[1];
        Debug.Log("ArrayList: " + index);
        string name = this.personalNames[index];
        if (type == 10)
        {
            // Removing the active chat selects the new last name, or empties the message list when
            // none remain.
            if (index == this.personalNames.Count - 1)
            {
                this.personalNames.RemoveAt(index);
                this.m_ChatList.RemoveItem(index);
                Debug.Log(this.personalNames.Count);
                if (this.personalNames.Count > 0)
                {
                    m_ChatList.ItemClicked(this.personalNames.Count - 1);
                }
                else
                {
                    m_PersonalMessageList.Recycle();
                }
            }
            else
            {
                // Removing an inactive name also drops its stored messages and resizes the panel.
                this.m_ChatList.RemoveItem(index);
                this.personalNames.RemoveAt(index);
                this.personalDatas.Remove(name);
                this.mRect.sizeDelta = new Vector2(620, 420 + (5 - this.personalNames.Count) * 50);
            }

            for (int i = 0; i < m_ChatList.csList.Count; i++)
            {
                Debug.Log(i + "  , " + this.m_ChatList.csList[i].index);
            }
        }
        else if (type == 2)
        {
            // Moving a name to the end keeps the count unchanged, so this index ends up pointing
            // at it.
            this.selectPersonIndex = this.personalNames.Count - 1;
            if (index != this.personalNames.Count - 1)
            {
                m_ChatList.RemoveItem(index);
                this.personalNames.RemoveAt(index);
                this.personalNames.Add(name);
                Debug.Log((this.personalNames.Count - 1) + "  " + name);
                this.m_ChatList.AddItem(this.personalNames.Count - 1, name);
            }
            // Selecting the last entry shows the chosen partner's messages.
            m_ChatList.ItemClicked(this.personalNames.Count - 1);
        }
    }

    /// <summary>
    /// Only a NOT_EXIST error gets a notice; other errors and success show nothing here.
    /// </summary>
    public void MessageSend(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error != GenerError.NONE)
        {
            if (error == GenerError.NOT_EXIST)
            {
                BoardCast.Instance.BoardMessage("WanJiaBuZaiXian", BoardType.Self);
            }
        }
    }
}
