/*
 * Builds a popup that describes an event's outcome from a list of prop changes. Init drops some
 * prop types, splits the rest into gains and losses by comparing propAmount with lastNumber, and
 * formats each group as a comma-separated string. Those strings are substituted into a localized
 * description. OperaterClicked plays a sound, opens a Tip_PropReward for any gained props,
 * recycles itself and reports through removeCB.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tip_Event : Tip_Base
{
    public CallbackWithInt removeCB;

    public Image m_TitleImg;
    public Text[] mText;
    public Button[] mBtn;

    bool inited;

    /// <summary>
    /// Holds only the props whose amount rose; it is filled in Init and read when the popup closes.
    /// </summary>
    List<PropData> propReward;

    List<string> stringList;

    public void Init(int eventID, List<PropData> dorpProps, bool randomEvent = true)
    {
        if(!inited)
        {
            inited = true;

            transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

            mBtn[0].onClick.AddListener(delegate
            {
                OperaterClicked(1);
            });
            mBtn[1].onClick.AddListener(delegate
            {
                OperaterClicked(2);
            });

            mText[0].color = Color.white;
            mText[1].color = ColorDefine.colorGrayText;

            propReward = new List<PropData>();
            stringList = new List<string>();
        }

        m_TitleImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, "Title_SuiJiShiJian", m_TitleImg);

        propReward.Clear();

        string earnMessage = "";
        string loseMessage = "";
        // Event goods, summon points and equipment are left out, so they appear in neither message
        // nor the reward.
        List<PropData> dropConfigs = new List<PropData>();
        for (int i = 0; i < dorpProps.Count; i++)
        {
            var propConfig = Game.Data.GetPropConfig(dorpProps[i].propID);
            if (propConfig.type != (int)PackageDefine.EventGoods &&
                propConfig.type != (int)PackageDefine.SummonPoint &&
                propConfig.type != (int)PackageDefine.Equipment)
            {
                dropConfigs.Add(dorpProps[i]);
            }
        }

        // The counts are needed up front so the loop knows which entry is last and leaves off its
        // trailing comma. Example: with two gains, the first gets a comma and the second does not.
        int earnCount = dropConfigs.FindAll((PropData o) => { return o.propAmount > o.lastNumber; }).Count;
        int loseCount = dropConfigs.FindAll((PropData o) => { return o.propAmount < o.lastNumber; }).Count;
        int earnIndex = 0;
        int loseIndex = 0;
        for (int i = 0; i < dropConfigs.Count; i++)
        {
            var propConfig = Game.Data.GetPropConfig(dropConfigs[i].propID);
            if (dropConfigs[i].propAmount - dropConfigs[i].lastNumber > 0)
            {
                earnMessage += " " + Game.Language.ConvertText(propConfig.name) + "*";
                earnMessage += dropConfigs[i].propAmount - dropConfigs[i].lastNumber;

                earnIndex++;
                if (earnIndex != earnCount)
                {
                    earnMessage += ",";
                }

                propReward.Add(dropConfigs[i]);
            }
            else
            {
                // Any change that is not positive takes this branch; Mathf.Abs turns a drop from 5
                // to 2 into *3.
                loseMessage += " " + Game.Language.ConvertText(propConfig.name) + "*";
                loseMessage += Mathf.Abs(dropConfigs[i].propAmount - dropConfigs[i].lastNumber);

                loseIndex++;
                if (loseIndex != loseCount)
                {
                    loseMessage += ",";
                }
            }
        }

        // The gain text is always the first substitution value; the loss text is added second only
        // when some prop decreased.
        stringList.Clear();
        stringList.Add(earnMessage);
        if (loseCount > 0)
        {
            stringList.Add(loseMessage);
        }

        // Random events take their description key from config; other events build the key as
        // Event-<id>-Describe and use a different colour.
        string key = "";
        if (randomEvent)
        {
            mText[0].text = "<Color=#fbe8bf>";

            key = Game.Data.GetRandomEventConfig(eventID).eventDescribe;
        }
        else
        {
            mText[0].text = "<Color=#cc6bff>";

            key = "Event-" + eventID + "-Describe";
        }

        mText[0].text += Game.Language.StringLoadValue(Game.Language.ConvertText(key), stringList);

        mText[0].text += "</Color>";
        mText[1].text = Game.Language.ConvertText("QueDing");
    }

    public void OperaterClicked(int operater)
    {
        switch (operater)
        {
            case 1:
                Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
                break;
            case 2:
                Controller.Instance.sound.PlayClickSound();
                break;
        }

        if (propReward.Count > 0)
        {
            Transform parent = transform;
            // Tip_PropReward reparents itself to the UI root in its Init, so recycling this tip
            // right after does not remove it.
            Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_PropReward", 1f, parent, ResourceType.UI).GetComponent<Tip_PropReward>().Init(propReward);
        }

        Recycle();
        if(removeCB != null)
        {
            // removeCB gets 10 no matter which button was pressed.
            removeCB(10);
        }
    }
}
