/*
 * Binds one row of a language list to a LanguageType value, shows that language's localized label
 * and reports clicks by the row's index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Language : Item_General
{

	public Text[] mText;
	public Button mBtn;

	
	private LanguageType myData;
	public override void Init(object obj)
	{
		if(!inited)
		{
			inited = true;
			mText[0].color = ColorDefine.colorGrayText;
		}
		// Listeners are cleared before one is added, so a reused row fires one callback per click.
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		myData = (LanguageType)obj;
		switch (myData)
		{
		case LanguageType.SimplifiedChinese:
			mText[0].text = Game.Language.ConvertText("JianTiZhongWen");
			break;
		case LanguageType.TraditionnalChinese:
			mText[0].text = Game.Language.ConvertText("FanTiZhongWen");
			break;
		}
	}
}
