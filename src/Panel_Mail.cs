/*
 * Shows the player's mail as a list that switches to a single-mail page, with a tab bar that can
 * lead to other panels. Both views address player.mails by index, so m_MailList rows and
 * selectIndex must stay aligned with that list. Read, delete, reward and new-mail events each
 * update one row and recount the unread total. Delete and reward requests go through UILogic and
 * answer into MailDelete and MailReward. Leaving stores the next PanelID in parameters before
 * RemovePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Mail : Panel
{
    #region 参数配置

    /// <summary>
    /// 操作类型
    /// 1:邮件列表
    /// 2:邮件内容
    /// 10:关闭界面
    /// </summary>
    enum Operater
    {
        List = 1,
        Mail,
        Close = 10,
    }
    /// <summary>
    /// 界面对象
    /// </summary>
    public Image m_TitleImg;
    public Item_ButtonList m_ButtonList;
    public Item_MailList m_MailList;
    public Page_Mail m_MailPage;
    /// <summary>
    /// 界面元素
    /// </summary>
    public Text[] m_Text;
    public Button[] m_Btn;
    #endregion

    #region 程序方法

    #region 页面初始化
    public override void InitPanel()
    {
        base.InitPanel();
        // Callbacks are wired only once, while the title, tab state and list are rebuilt on every
        // open.
        if (!inited)
        {
            inited = true;
            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();
            m_MailPage.clickCB = MailOperation;
            m_MailList.itemIntCB = MailClicked;
            #region 绑定按钮委托
            m_Btn[0].onClick.AddListener(() =>
            {
                OperationClicked((int)Operater.Close);
            });
            #endregion
        }

        #region 显示初始化
        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_YouJian", m_TitleImg);
        // Tab index 2 is selected on each open, and RemovePanel turns the tab state off again.
        m_ButtonList.ItemClicked(2);
        m_ButtonList.UpdateStateOn(true);
        InitMailList();
        OperationClicked((int)Operater.List);
        #endregion
    }
    #endregion

    #region 页面显示
    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    public override void RemovePanel()
    {
        m_ButtonList.UpdateStateOn(false);
        base.RemovePanel();
    }

    public override void HidePanel()
    {
        base.HidePanel();
    }

    public override void OnTimeUpdate(float deltaTime)
    {
    }

    public void MailAmount()
    {
        int unreadAmount = 0;
        for (int i = 0; i < player.mails.Count; i++)
        {
            if (player.mails[i].readed == 0)
            {
                unreadAmount++;
            }
        }

        // Counts mails with readed 0 and fills the text with unread, then total; for example, 2
        // unread of 5 mails passes "2" and "5".
        m_Text[0].text = Game.Language.StringLoadValue(Game.Language.ConvertText("YouJianTiShi"), new List<string>() { unreadAmount.ToString(), player.mails.Count.ToString() });
    }
    #endregion

    #region 交互按钮相关
    /// <summary>
    /// Maps the tab index to a PanelID through m_ButtonList.mData. Only Guild and Master leave this
    /// panel, with the target stored in parameters; any other tab is ignored.
    /// </summary>
    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        PanelID panid = m_ButtonList.mData[index];
        switch (panid)
        {
            case PanelID.Panel_Guild:
            case PanelID.Panel_Master:
                parameters = new ArrayList();
                parameters.Add(panid);
                RemovePanel();
                break;
        }
    }

    public void OperationClicked(int operater)
    {
        switch ((Operater)operater)
        {
            case Operater.List:
                m_MailPage.gameObject.SetActive(false);
                m_MailList.gameObject.SetActive(true);
                break;
            case Operater.Mail:
                m_MailPage.gameObject.SetActive(true);
                m_MailList.gameObject.SetActive(false);
                break;
            case Operater.Close:
                // Close first backs out of an open mail to the list, and only from the list does
                // it leave for Panel_Main.
                if (m_MailPage.gameObject.activeSelf)
                {
                    Controller.Instance.sound.PlayClickSound();
                    m_MailPage.gameObject.SetActive(false);
                    m_MailList.gameObject.SetActive(true);
                }
                else
                {
                    Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                    parameters = new ArrayList();
                    parameters.Add(PanelID.Panel_Main);
                    RemovePanel();
                }
                break;
        }
    }

    /// <summary>
    /// 邮件列表
    /// </summary>
    public void InitMailList()
    {
        // Copied into a List<object> for the list item; row i corresponds to player.mails[i].
        List<object> list = new List<object>();
        for (int i = 0; i < player.mails.Count; i++)
        {
            list.Add(player.mails[i]);
        }
        m_MailList.Init(list);
        MailAmount();
    }

    /// <summary>
    /// 点击邮件
    /// </summary>
    /// <param name="index"></param>
    public void MailClicked(int index)
    {
        // An index outside the list skips loading the page, but the view still switches to the
        // mail page.
        if (player.mails.Count > index)
        {
            if (player.mails[index].readed == 0)
            {
                // The read request has no callback, so the row and counter refresh at once without
                // waiting for a reply.
                UILogic.Instance.Request_MailRead((int)player.mails[index].ID, null);
                MailRead(index);
            }
            m_MailPage.Init(player.mails[index]);
        }

        OperationClicked((int)Operater.Mail);
    }

    public void MailOperation(int operater)
    {
        Controller.Instance.sound.PlayClickSound();
        // Case 0 deletes the mail at m_MailList.selectIndex, and case 1 claims its reward.
        switch (operater)
        {
            case 0:
                UILogic.Instance.Request_MailDelete((int)player.mails[m_MailList.selectIndex].ID, MailDelete);
                break;
            case 1:
                UILogic.Instance.Request_MailReward((int)player.mails[m_MailList.selectIndex].ID, MailReward);
                break;
        }
    }
    #endregion
    #region 功能实现
    public void MailRead(int index)
    {
        m_MailList.ItemUpdate(index, player.mails[index]);
        MailAmount();
    }

    /// <summary>
    /// 删除邮件
    /// </summary>
    /// <param name="parameters"></param>
    public void MailDelete(ArrayList parameters)
    {
        // Whatever the result, the counter is recounted and the list view is shown again.
        GenerError result = (GenerError)parameters[0];
        if (result == GenerError.Success)
        {
            #region 删除邮件
            m_MailList.RemoveItem(m_MailList.selectIndex);
            #endregion
        }
        MailAmount();
        OperationClicked((int)Operater.List);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="parameters"></param>
    public void MailReward(ArrayList parameters)
    {
        GenerError result = (GenerError)parameters[0];
        if (result == GenerError.Success)
        {
            #region 邮件选中
            // Refreshes the row and clicks it again to redraw the open page; item 2 decides
            // whether player.LastReward() is shown.
            m_MailList.ItemUpdate(m_MailList.selectIndex, player.mails[m_MailList.selectIndex]);
            m_MailList.ItemClicked(m_MailList.selectIndex);
            #endregion

            #region 显示获取物体
            bool result1 = (bool)parameters[2];
            if (result1)
            {
                m_MailPage.MailReward(player.LastReward());
            }
            #endregion
        }
    }

    /// <summary>
    /// 有新的邮件
    /// </summary>
    /// <param name="mailID"></param>
    public void MailNew(int mailID)
    {
        // Inserts the row at the mail's own index so rows stay aligned with player.mails; an
        // unknown ID is ignored.
        int index = player.mails.FindIndex(o => o.ID == mailID);
        if (index != -1)
        {
            m_MailList.AddItem(index, player.mails[index]);
        }
    }
    #endregion

    #endregion
}
