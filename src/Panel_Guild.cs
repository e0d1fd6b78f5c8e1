/*
 * Drives a guild screen with a side button list and three pages: create, search list and guild
 * detail. Each switch shows one page and hides the other two. InitPanel wires each page's removeCB
 * back into OperationClicked once, then re-enables the button list and clicks entry 1 every time
 * the panel opens. The Guild button sends a search request: with no guild ID it asks for the first
 * page of guilds and shows them in the search page, otherwise it fetches the player's own guild
 * for the detail page. Leaving for another panel stores the target PanelID in parameters before
 * RemovePanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Guild : Panel
{
    /// <summary>
    /// Close is pinned to 10, so Confirm and Cancel are 11 and 12. The pages report back through
    /// removeCB as ints that OperationClicked casts to this enum.
    /// </summary>
    public enum Operater
    {
        Join,
        Create,
        Search,
        Guild,
        Notice,
        Leave,
        Turn,
        Kick,

        Close = 10,
        Confirm,
        Cancel
    }

    [Header("[>>Image]")]
    public Image m_TitleImg;

    [Header("[>>List]")]
    public Item_ButtonList m_ButtonList;

    [Header("[>>Button]")]
    public Button[] m_Btn;

    [Header("[>>Page]")]
    public Page_GuildCreate m_PageCreate;
    public Page_GuildSearch m_PageSearch;
    public Page_GuildDetail m_PageGuild;

    public override void InitPanel()
    {
        base.InitPanel();
        if (!inited)
        {
            inited = true;

            m_PageCreate.removeCB = OperationClicked;
            m_PageSearch.removeCB = OperationClicked;
            m_PageGuild.removeCB = OperationClicked;

            m_ButtonList.itemIntCB = ButtonClicked;
            m_ButtonList.Init();

            m_Btn[0].onClick.AddListener(() =>
            {
                OperationClicked((int)Operater.Close);
            });
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_LianMeng", m_TitleImg);

        m_ButtonList.UpdateStateOn(true);
        m_ButtonList.ItemClicked(1);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
    }

    /// <summary>
    /// Turns the button list's state off, mirroring the UpdateStateOn(true) in InitPanel.
    /// </summary>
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

    /// <summary>
    /// Master and Mail put the chosen PanelID in the inherited parameters list before removing this
    /// panel. Chat does nothing. Guild picks Join or Guild depending on whether guildID is null or
    /// empty.
    /// </summary>
    public void ButtonClicked(int index)
    {
        Controller.Instance.sound.PlayClickSound();
        PanelID panel = m_ButtonList.mData[index];
        switch (panel)
        {
            case PanelID.Panel_Master:
            case PanelID.Panel_Mail:
                {
                    parameters = new ArrayList();
                    parameters.Add(panel);

                    RemovePanel();
                }
                break;
            case PanelID.Panel_Chat:
                break;
            case PanelID.Panel_Guild:
                if (string.IsNullOrEmpty(player.guildID))
                {
                    OperationClicked((int)Operater.Join);
                }
                else
                {
                    OperationClicked((int)Operater.Guild);
                }
                break;
            default:
                break;
        }
    }

    public void OperationClicked(int operater)
    {
        switch ((Operater)operater)
        {
            case Operater.Create:
                m_PageGuild.gameObject.SetActive(false);
                m_PageSearch.gameObject.SetActive(false);
                m_PageCreate.gameObject.SetActive(true);
                m_PageCreate.Init();
                break;
            case Operater.Join:
                // Asks for page 1 with both filters empty; the reply goes to GuildSearch.
                UILogic.Instance.Request_GuildSearch(1, "", "", GuildSearch);
                break;
            case Operater.Search:
                break;
            case Operater.Guild:
                // Filters by the player's own guildID; the reply goes to GuildData.
                UILogic.Instance.Request_GuildSearch(1, player.guildID, "", GuildData);
                break;
            case Operater.Notice:
                break;
            case Operater.Leave:
                break;
            case Operater.Turn:
                break;
            case Operater.Kick:
                break;
            case Operater.Close:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                // Panel_Main is stored as the target before the panel removes itself.
                parameters = new ArrayList();
                parameters.Add(PanelID.Panel_Main);

                RemovePanel();
                break;
            case Operater.Confirm:
                break;
            case Operater.Cancel:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// parameters[0] is the result, and the guild list is read from index 3 and handed to the
    /// search page.
    /// </summary>
    public void GuildSearch(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error == GenerError.Success)
        {
            int pageNum = (int)parameters[1];
            List<GuildData> dataList = (List<GuildData>)parameters[3];

            m_PageGuild.gameObject.SetActive(false);
            m_PageCreate.gameObject.SetActive(false);
            m_PageSearch.gameObject.SetActive(true);
            m_PageSearch.Init(dataList);
        }
    }

    /// <summary>
    /// On success, the GuildData at index 2 is shown on the detail page.
    /// </summary>
    public void GuildData(ArrayList parameters)
    {
        GenerError error = (GenerError)parameters[0];
        if (error == GenerError.Success)
        {
            GuildData data = (GuildData)parameters[2];

            m_PageSearch.gameObject.SetActive(false);
            m_PageCreate.gameObject.SetActive(false);
            m_PageGuild.gameObject.SetActive(true);
            m_PageGuild.Init(data);
        }
    }
}
