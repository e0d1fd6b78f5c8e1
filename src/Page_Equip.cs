/*
 * Shows the detail page for one equipment item. Init fills the name, slot, attribute list and, for
 * types other than 51, the set-bonus progress, and shows buttons 1 and 2 or button 3 depending on
 * equipOn. Most buttons report straight to the owner through removeCB. Sell first opens a
 * confirmation tip whose removeCB feeds its answer back into OperationClicked. That answer
 * restores mImg[0] and, on Confirm, forwards Sell to the owner. Both lookup tables are built once,
 * on the first Init.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Page_Equip : MonoBehaviour {

    /// <summary>
    /// Receives 10, 1 or 2 from the buttons, and Panel_Equip.Operater.Sell once a sale is
    /// confirmed.
    /// </summary>
    public CallbackWithInt removeCB;

    public Text[] mText;
    public Image[] mImg;
    public Button[] mBtn;
    public Item_Equip m_Equip;

    [HideInInspector]
    public PropData myData;
    /// <summary>
    /// Holds the prop config's type, which the set-bonus section counts in sets.
    /// </summary>
    [HideInInspector]
    public int setID;

    /// <summary>
    /// Buff IDs whose presence on a type-51 item adds a localized name fragment before the item's
    /// name.
    /// </summary>
    Dictionary<int, string> buffIDToName;

    /// <summary>
    /// Attribute keys whose values are shown with a "%" suffix.
    /// </summary>
    List<int> percentageKey;

    bool inited;

    /// <summary>
    /// sets holds one config type per compared item; the set section counts how many equal this
    /// item's type.
    /// </summary>
    public void Init(PropData equip, bool equipOn, List<int> sets)
    {
        if (!inited)
        {
            inited = true;

            mText[0].color = ColorDefine.colorGrayText;
            mText[1].color = ColorDefine.colorGrayText;
            mText[2].color = ColorDefine.colorGrayText;
            mText[3].color = ColorDefine.colorOrangeText;
            mText[4].color = ColorDefine.colorOrangeText;
            mText[5].color = ColorDefine.colorWhiteText;
            mText[6].color = ColorDefine.colorWhiteText;
            mText[7].color = Color.white;
            mText[8].color = Color.white;

            mBtn[0].onClick.AddListener(delegate
            {
                this.removeCB(10);
            });
            mBtn[1].onClick.AddListener(delegate
            {
                this.removeCB(1);
            });
            mBtn[2].onClick.AddListener(delegate
            {
                OperationClicked((int)Panel_Equip.Operater.Sell);
            });
            mBtn[3].onClick.AddListener(delegate
            {
                this.removeCB(2);
            });


            buffIDToName = new Dictionary<int, string>();
            buffIDToName.Add(3001101, "AttributePreName-1-Name");
            buffIDToName.Add(3001201, "AttributePreName-2-Name");
            buffIDToName.Add(3001301, "AttributePreName-3-Name");
            buffIDToName.Add(3001401, "AttributePreName-4-Name");
            buffIDToName.Add(3001001, "AttributePreName-5-Name");

            buffIDToName.Add(3001102, "AttributePreName-101-Name");
            buffIDToName.Add(3001202, "AttributePreName-102-Name");
            buffIDToName.Add(3001302, "AttributePreName-103-Name");
            buffIDToName.Add(3001402, "AttributePreName-104-Name");


            percentageKey = new List<int>();
            percentageKey.Add(2001002);
            percentageKey.Add(2001102);
            percentageKey.Add(2001202);
            percentageKey.Add(2001302);
            percentageKey.Add(2001402);
            percentageKey.Add(2001501);
            percentageKey.Add(2001502);
            percentageKey.Add(2001601);
            percentageKey.Add(2001602);
        }

        // Re-enabled here because Sell hides it while the confirmation tip is open.
        mImg[0].enabled = true;
        myData = equip;
        m_Equip.Init(myData);

        mText[0].text = Game.Language.ConvertText("ZhuangBei");
        mText[1].text = Game.Language.ConvertText("ChuShou");
        mText[2].text = Game.Language.ConvertText("XieXia");

        mBtn[1].gameObject.SetActive(!equipOn);
        mBtn[2].gameObject.SetActive(!equipOn);
        mBtn[3].gameObject.SetActive(equipOn);

        PropConfig propCfg = Game.Data.GetPropConfig(this.myData.propID);

        setID = propCfg.type;        
        mText[3].text = "";

        // Only type 51 gets name fragments, one for each key of buffIDToName present in the item's
        // attributes.
        if(propCfg.type == 51)
        {
            foreach (var item in buffIDToName.Keys)
            {
                if(myData.attribute.ContainsKey(item))
                {
                    mText[3].text += Game.Language.ConvertText(buffIDToName[item]);
                }
            }            
        }
        mText[3].text += Game.Language.ConvertText(propCfg.name);

        // A position that matches no case leaves mText[4] with whatever text it held before.
        EquipType equipType = (EquipType)propCfg.position;
        switch (equipType)
        {
            case EquipType.Weapon:
                mText[4].text = Game.Language.ConvertText("WuQi");
                break;
            case EquipType.Helmet:
                mText[4].text = Game.Language.ConvertText("TouKui");
                break;
            case EquipType.Armour:
                mText[4].text = Game.Language.ConvertText("KaiJia");
                break;
            case EquipType.Cuff:
                mText[4].text = Game.Language.ConvertText("HuWan");
                break;
            case EquipType.Shoe:
                mText[4].text = Game.Language.ConvertText("XieZi");
                break;
        }

        mText[5].text = Game.Language.ConvertText("ShuXing");
        mText[6].text = "";
        // Attributes without a BuffConfig are skipped. For example, value 15 on an addKey listed
        // in percentageKey adds a line ending "+15%".
        foreach (var buffID in myData.attribute.Keys)
        {
            BuffConfig buffCfg = Game.Data.GetBuffConfig(buffID);
            if (buffCfg != null)
            {
                int key = buffCfg.addKey;
                mText[6].text += Game.Language.ConvertText("Attribute-" + key + "-Name") + "  +" + myData.attribute[buffID] + (percentageKey.Contains(key)?"%":"") + "\n";
            }
        }

        mText[7].gameObject.SetActive(propCfg.type != 51);
        mText[8].gameObject.SetActive(propCfg.type != 51);

        if(propCfg.type != 51)
        {
            // For example, 3 matches in a sets list of 5 shows "(3/5)" in #ff4038 and dims the
            // description; only a full match uses #46c500 and the brighter colour.
            int amount = sets.FindAll(o => o == (propCfg.type)).Count;
            mText[7].text = "<Color=#fbe8bf>";
            mText[7].text += Game.Language.ConvertText("TaoZhuang");
            mText[7].text += "<Color=" + (amount == sets.Count ? "#46c500" : "#ff4038") + ">";
            mText[7].text += "(" + amount + "/" + sets.Count + ")";
            mText[7].text += "</Color>";
            mText[7].text += "</Color>";

            mText[8].text = "<Color="+ (amount == sets.Count? "#fbe8bf" : "#765e45") + ">";

            // Assumes a suit config exists for every non-51 type.
            mText[8].text += Game.Language.ConvertText(Game.Data.GetEquipSuitConfig(propCfg.type).describe);
            mText[8].text += "</Color>";
        }
    }

    /// <summary>
    /// Handles Sell from the button and the tip's Confirm or Cancel answer through its removeCB.
    /// </summary>
    public void OperationClicked(int operater)
    {
        switch ((Panel_Equip.Operater)operater)
        {
            case Panel_Equip.Operater.Sell:
                {
                    // Hidden while the tip is up, and restored by either Confirm or Cancel.
                    mImg[0].enabled = false;
                    Tip_SpeedUp speedUp = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_SpeedUp", 1, Controller.Instance.ui.CurrentPanel().gameObject.transform, ResourceType.UI).GetComponent<Tip_SpeedUp>();
                    speedUp.SellConfirm(mText[3].text);
                    speedUp.removeCB = OperationClicked;
                }
                break;

            case Panel_Equip.Operater.Confirm:
                {
                    mImg[0].enabled = true;
                    removeCB((int)Panel_Equip.Operater.Sell);
                }
                break;

            case Panel_Equip.Operater.Cancel:
                {
                    mImg[0].enabled = true;
                }
                break;
        }
    }

}
