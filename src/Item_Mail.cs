/*
 * Fills one mail row from a MailData. It shows a colored title, a short date from the mail's
 * ticker, a fade on the background image once the mail is read, and a marker while attachments are
 * unclaimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Mail : Item_General
{
	public Text[] mText;
	public Image[] mImg;
	public Button mBtn;

	public MailData myData;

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
			itemIntCB(index);
		});
		myData = obj as MailData;
		// When configID is 0 the title text is stored on the mail itself; otherwise the title key
		// comes from the mail config and is localized.
		if(myData.configID == 0)
		{
			mText[0].text = "<Color=#fbe8bf>";
			mText[0].text += myData.title;
			mText[0].text += "</Color>";
		}
		else
		{
			MailConfig mailCfg = Game.Data.GetMailConfig((int)myData.configID);
			mText[0].text = "<Color=#fbe8bf>";
			mText[0].text += Game.Language.ConvertText(mailCfg.title);
			mText[0].text += "</Color>";
		}
		mText[1].text = Tools.GetTime(myData.ticker.ToString()).ToShortDateString();
		// A read mail (readed == 1) drops this image's alpha to 3/255, almost invisible; any other
		// value keeps alpha at 1.
		mImg[0].color = new Color(1f,1f,1f,myData.readed == 1?3f/255:1f);
		mImg[1].gameObject.SetActive(false);
		if(myData.rewarded == 0 && myData.props != null)
		{
			mImg[1].gameObject.SetActive(true);
		}
	}
}
