/*
 * Describes one building entry and shows it as a sprite loaded by its text name; a click reports
 * the entry's panelID as an int rather than its list index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class BuildingInfo
{
    public string text;
    public PanelID panelID;
    public Vector2 position;
}

public class Item_Building : Item_General
{
    public Image mImg;
    public Button mBtn;
 
    BuildingInfo myData;
    public override void Init(object obj)
    {
        if (!inited)
        {
            inited = true;
        }
        myData = obj as BuildingInfo;

        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() =>
        {
            itemIntCB((int)myData.panelID);
        });

        mImg.sprite = Game.Resource.LoadSprite(SpriteType.Text, myData.text, mImg);
    }
}
