/*
 * Shows one player's result for one round, taken from the first player in RoundData. It picks a
 * result icon and a won or lost image by comparing the player's wins with roundID. The name is
 * blue for the local player and orange otherwise. The button reports the march ID of the following
 * round.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_RoundPlayer : Item_General
{
    public Text mText;
    public Image[] mImg;
    public Button mBtn;
    public bool onRight;
    public int roundID;
    public int marchID;
    public int winAmount;
    public RoundData myData;

    public override void Init(object obj)
    {
        myData = obj as RoundData;
        winAmount = myData.winAmount[myData.players[0].position];
        // The icon index is 0 when wins are at most roundID; otherwise it is 2 if roundID is 4,
        // and 1 for any other round. For example, 3 wins in round 2 gives 1.
        int headerIconIndex = myData.winAmount[myData.players[0].position] > roundID ? roundID == 4 ? 2 : 1 : 0;
        mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Text, "Icon_ZhanDouJieShu_"+headerIconIndex, mImg[0]);
        mImg[0].SetNativeSize();
        // The icon is offset 120 units toward the side that onRight selects.
        mImg[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(onRight ? 120 : -120, 0);
        mImg[1].gameObject.SetActive(myData.winAmount[myData.players[0].position] > roundID);
        mImg[2].gameObject.SetActive(myData.winAmount[myData.players[0].position] <= roundID);
        mText.color = myData.players[0].ID == myData.myPlayerID ? ColorDefine.colorBlueText : ColorDefine.colorOrangeText;
        mText.text = myData.players[0].name;
        // roundID + 1 selects the next round's march. It is computed here, and the listener reads
        // the marchID field when clicked.
        marchID = Game.Data.MarchInRound(myData.players[0].position, roundID + 1);
        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(() => {
            if (itemIntCB != null) {
                itemIntCB(marchID);
            }
        });
    }
}
