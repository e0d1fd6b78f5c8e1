/*
 * Fills one chat message row: a colored name line with an optional title prefix, the message body,
 * and a row height measured from the body text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Message : Item_General
{
	public Text[] mText;
	public RectTransform mRect;
	public Button mBtn;
	public int itemSpace;


	private MessageData myData;

	public override void Init (object obj)
	{
		if(!inited)
		{
			inited = true;
			mText[0].color = Color.white;
			mText[1].color = ColorDefine.colorWhiteText;
		}
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			if(itemIntCB != null)
			{
				itemIntCB(index);
			}
		});
		myData = obj as MessageData;
		mText[0].text = "<Color=#fbe8bf>";
		if(myData.title != 0)//是否称号
		{
			// A nonzero title is a prop ID, and that prop's localized name is placed before the
			// user name.
			PropConfig propCfg = Game.Data.GetPropConfig(myData.title);
			mText[0].text += Game.Language.ConvertText(propCfg.name);
		}
		mText[0].text += myData.userName;
		mText[0].text += "</Color>";
		
		
		mText[1].text = myData.message;
		// The height is 50 plus the body's preferred height, truncated, so 60.4 gives 110.
		// Item_MessageList reads itemSpace to track totalHeight, so it must be set before Init
		// returns.
		itemSpace = (int)(50+mText[1].preferredHeight);
		mRect.sizeDelta = new Vector2(620f,itemSpace);
	}
}
