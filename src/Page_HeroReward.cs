/*
 * Shows a reward popup for one hero, built from its config and marked owned with state 0. Either
 * button closes it through removeCB(10), with a close sound or a click sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Page_HeroReward : MonoBehaviour
{
	public CallbackWithInt removeCB;

	public Text[] mText;

	public Button[] mBtn;

	public Item_HeroSelect mHero;

	private bool inited;

	public void Init(int heroID)
	{
		if (!inited)
		{
			inited = true;
			mText[0].color = ColorDefine.colorBlackText;
			mText[1].color = ColorDefine.colorGrayText;
			// Listeners are cleared before adding, so the buttons cannot fire twice.
			mBtn[0].onClick.RemoveAllListeners();
			mBtn[0].onClick.AddListener(delegate
			{
				OperaterClicked(11);
			});
			mBtn[1].onClick.RemoveAllListeners();
			mBtn[1].onClick.AddListener(delegate
			{
				OperaterClicked(10);
			});
		}
		mText[0].text = Game.Language.ConvertText("GongXiHuoDe");
		mText[1].text = Game.Language.ConvertText("QueDing");
		// The info comes from the hero's config, then is forced to owned with state 0 before
		// display.
		HeroInfo heroInfo = Game.Data.GetHeroConfig(heroID).ConfigToInfo(0);
		heroInfo.own = true;
		heroInfo.state = 0;
		mHero.Init(heroInfo);
	}

	public void OperaterClicked(int operater)
	{
		switch ((Panel_Hero.Operater)operater)
		{
		case Panel_Hero.Operater.Close:
			Controller.Instance.sound.PlayUISound("Sound_GuanBi.mp3");
			break;
		case Panel_Hero.Operater.Confirm:
			Controller.Instance.sound.PlayClickSound();
			break;
		}
		// removeCB is optional. Both operations report 10.
		if (removeCB != null)
		{
			removeCB(10);
		}
	}
}
