/*
 * Shows one rank bracket's rewards: a localized heading built from the rank or range, and one
 * child Item_Prop per reward entry, filled with a PropInfo built from the config. Clicking a child
 * prop looks up its PropInfo by index and asks BoardCast to show a tip for that prop's ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Item_RankReward : Item_General
{
    public Text mText;
    public List<Item_Prop> m_PropList;
    List<PropInfo> rewardProp;
    RankRewardConfig myData;
    public override void Init(object obj)
    {
        myData = obj as RankRewardConfig;
        if (!inited)
        {
            inited = true;
            mText.color = ColorDefine.colorOrangeText;
            rewardProp = new List<PropInfo>();
        }
        // When from equals to, the heading uses a single rank; otherwise it uses "from-to", so
        // from 4 and to 10 gives "4-10".
        mText.text = Game.Language.StringLoadValue(Game.Language.ConvertText("DiJiMing"), new List<string>() { myData.to == myData.from ? myData.to.ToString() : myData.from + "-" + myData.to });
        // All slots are hidden first, so slots left over from a larger previous bracket do not
        // stay visible.
        for (int i = 0; i < m_PropList.Count; i++)
        {
            m_PropList[i].gameObject.SetActive(false);
        }
        rewardProp.Clear();
        int j = 0;
        // Rewards fill the slots in dictionary order, one slot per reward. j is both the slot
        // position and the index reported back on click.
        foreach(var key in myData.reward.Keys)
        {
            m_PropList[j].gameObject.SetActive(true);
            PropInfo prop = new PropInfo();
            prop.ID = key;
            prop.amount = myData.reward[key];
            prop.config = Game.Data.GetPropConfig(key);
            prop.propType = prop.config.type;
            rewardProp.Add(prop);
            m_PropList[j].index = j;
            m_PropList[j].itemIntCB = PropClicked;
            m_PropList[j].Init(prop);
            j++;
        }
    }

    public void PropClicked(int index)
    {
        // Indexes beyond the current rewards are ignored.
        if (rewardProp.Count > index) {
            BoardCast.Instance.PropTip(rewardProp[index].ID);
        }
    }

}
