/*
 * Shows one material slot from a PropInfo: the item icon, a frame sprite chosen by quality and,
 * when an unlock cost is attached, an owned/required count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Material : Item_General
{
	public Image[] mImg;
	public Text[] mText;
	public Button mBtn;
	
	
	private PropInfo myData;
	public override void Init(object obj)
	{
		if(!inited)
		{
			inited = true;
			mText[0].color = ColorDefine.colorWhiteText;
		}
		myData = (PropInfo)obj;
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item,myData.config.sprite,mImg[0]);
		// The frame sprite name is "BGFrame_" followed by the RareType member name that matches
		// config.quality.
		mImg[1].sprite = Game.Resource.LoadSprite(SpriteType.Common,"BGFrame_"+System.Enum.GetName(typeof(RareType),myData.config.quality),mImg[1]);
		// The text is cleared first, so a reused slot with no unlockCost shows nothing.
		mText[0].text = "";
		if(myData.unlockCost != null)
		{
			// The color is reset to white before the shortage check. For example, 3/5 turns red
			// and 5/5 stays white.
			mText[0].color = ColorDefine.colorWhiteText;
			if(myData.unlockCost.lastNumber < myData.unlockCost.propAmount)
			{
				mText[0].color = ColorDefine.colorRedText;
			}
			mText[0].text = myData.unlockCost.lastNumber+"/"+myData.unlockCost.propAmount;
		}
	}

}
