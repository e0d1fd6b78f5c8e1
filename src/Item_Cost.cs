/*
 * Displays a cost as an icon and amount inside a background image. The amount is white when the
 * held amount (lastNumber) covers the needed amount (propAmount) and red otherwise. Init(PropData)
 * sets the icon, text and layout. UpdateAmount later refreshes the held amount and needs
 * Init(PropData) to have run so myData is set. Init(string) instead hides the icon and centres
 * plain text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Cost : MonoBehaviour
{
    public Callback costCB;

    public Image[] mImg;
    public Text mText;
    public Button mBtn;

    private PropData myData;

    public void Init(PropData data)
    {
        myData = data;
        mImg[1].gameObject.SetActive(true);

        mBtn.onClick.RemoveAllListeners();
        mBtn.onClick.AddListener(delegate () {
            if (costCB != null)
            {
                costCB();
            }
        });

        mText.color = myData.lastNumber >= myData.propAmount ? ColorDefine.colorWhiteText : ColorDefine.colorRedText;

        if (myData.propID == -1)
        {
            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Item, "Icon_"+Game.Language.languageEnd, mImg[1]);
            // propID -1 shows the amount divided by 100 with two decimals, so 1250 becomes 12.50.
            mText.text = (myData.propAmount / 100f).ToString("F2");
        }
        else
        {
            PropConfig config = Game.Data.GetPropConfig(myData.propID);

            mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Item, config.sprite, mImg[1]);
            mText.text = myData.propAmount.ToString();
        }

        UpdatePosition();
    }

    public void Init(string msg)
    {
        mText.color = Color.white;
        mText.text = msg;
        mImg[1].gameObject.SetActive(false);
        // With no icon only the text is centred: a background 200 wide and text 100 wide give (200
        // - 100) / 2 = 50.
        float space = (mImg[0].preferredWidth - mText.preferredWidth) / 2;
        mText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(space, 0);
    }

    public void UpdatePosition()
    {
        // Centres icon and text as one block, with the text starting 30 + 5 units after the icon.
        // A background 200 wide and text 100 wide give space (200 - 135) / 2 = 32.5, so the icon
        // sits at 32.5 and the text at 67.5.
        float space = (mImg[0].preferredWidth - (mText.preferredWidth+30+5))/ 2;
        mImg[1].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(space, 0);
        mText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(space + 30 + 5, 0);
    }

    public void UpdateAmount(int amount)
    {
        // Only the held amount changes; the colour test and layout are redone because either can
        // shift with it.
        myData.lastNumber = amount;

        mText.text = myData.propID == -1 ? (myData.propAmount / 100f).ToString("F2") : myData.propAmount.ToString();
        mText.color = myData.lastNumber >= myData.propAmount ? ColorDefine.colorWhiteText : ColorDefine.colorRedText;
        UpdatePosition();
    }
}
