/*
 * Shows a hero browser: a list of heroes and, for the chosen one, four attribute rows with bars
 * and its skills as stacked name/description pairs. Init copies the heroes, fills the list, then
 * asks the list to click and scroll to the starting index. HeroClicked loads the hero at a row
 * index. LoadHero writes rich text into mText[0..3] and mSlider[0..3], fills the headings, and
 * lays out skills from mText[6] onward. Each skill needs two texts, so mText must have at least 6
 * + 2 × skill count entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class Page_Hero : MonoBehaviour
{
	public CallbackWithInt removeCB;

	public Text[] mText;

	public Button[] mBtn;

	public Slider[] mSlider;

	public Item_GeneralList m_HeroList;

	private bool inited;

	private List<string> languageList;

	private List<HeroInfo> heroDatas;

	public void Init(List<HeroInfo> heroList, int index)
	{
		if (!inited)
		{
			inited = true;
			// The sliders only display values.
			for (int i = 0; i < mSlider.Length; i++)
			{
				mSlider[i].interactable = false;
			}
			for (int j = 0; j < mText.Length; j++)
			{
				mText[j].color = Color.white;
			}
			mText[4].color = ColorDefine.colorOrangeText;
			mText[5].color = ColorDefine.colorOrangeText;
			m_HeroList.itemIntCB = HeroClicked;
			// The back button sends 10 to the owner.
			mBtn[0].onClick.AddListener(delegate
			{
				removeCB(10);
			});
			heroDatas = new List<HeroInfo>();
		}
		heroDatas.Clear();
		List<object> list = new List<object>();
		for (int k = 0; k < heroList.Count; k++)
		{
			heroDatas.Add(heroList[k]);
			list.Add(heroList[k]);
		}
		m_HeroList.Init(list);
		m_HeroList.ItemClicked(index);
		m_HeroList.MoveToIndex(index);
	}

	public void HeroClicked(int index)
	{
		// An out-of-range index is ignored.
		if (heroDatas.Count > index)
		{
			LoadHero(heroDatas[index]);
		}
	}

	public void LoadHero(HeroInfo hero)
	{
		// Index i pairs attribute ID i with colour i, text mText[i] and slider mSlider[i].
		List<int> attributeIDs = new List<int>();
		attributeIDs.Add(2000102);
		attributeIDs.Add(2000202);
		attributeIDs.Add(2000302);
		attributeIDs.Add(2000402);
		List<string> attributeColors = new List<string>();
		attributeColors.Add("#ff4038");
		attributeColors.Add("#ffb856");
		attributeColors.Add("#0bdef4");
		attributeColors.Add("#46c500");
		for (int i = 0; i < attributeIDs.Count; i++)
		{
			mText[i].text = "<Color=" + attributeColors[i] + ">";
			mText[i].text += Game.Language.ConvertText("Attribute-" + attributeIDs[i] + "-Name");
			mText[i].text += "</Color>: ";
			mSlider[i].value = 0f;
			mText[i].text += "<Color=#fbe8bf>";
			if (hero.config.attribute.ContainsKey(attributeIDs[i]))
			{
				// The bar is the base value over 100, so 75 fills 0.75. A missing attribute leaves
				// the bar at 0 with no number.
				mSlider[i].value = hero.config.attribute[attributeIDs[i]] / 100f;
				mText[i].text += hero.config.attribute[attributeIDs[i]];
			}
			// Owned heroes also show current minus base in parentheses, e.g. current 90 and base
			// 75 shows " (15)". If either value is missing, it shows " (0)".
			if (hero.own)
			{
				if (hero.attribute.ContainsKey(attributeIDs[i]) && hero.config.attribute.ContainsKey(attributeIDs[i]))
				{
					mText[i].text += " (";
					mText[i].text += (hero.attribute[attributeIDs[i]] - hero.config.attribute[attributeIDs[i]]).ToString();
					mText[i].text += ")";
				}
				else
				{
					mText[i].text += " (0)";
				}
			}
			mText[i].text += "</Color>";
		}
		mText[4].text = Game.Language.ConvertText("ShuXing");
		mText[5].text = Game.Language.ConvertText("JiNeng");
		// Hides every skill text first, so rows left from a hero with more skills disappear.
		for (int j = 6; j < mText.Length; j++)
		{
			mText[j].gameObject.SetActive(false);
		}
		// The first skill row keeps its layout position. Each later row goes at positionY, which
		// drops by the previous description's preferredHeight plus 10. A first description 60 high
		// puts the second row at -340.
		float positionY = -270f;
		for (int k = 0; k < hero.config.skills.Count; k++)
		{
			mText[6 + k * 2].gameObject.SetActive(true);
			mText[7 + k * 2].gameObject.SetActive(true);
			mText[6 + k * 2].color = ColorDefine.colorPurpleText;
			mText[7 + k * 2].color = ColorDefine.colorWhiteText;
			mText[6 + k * 2].text = Game.Language.ConvertText("Skill-" + hero.config.skills[k] + "-Name") + ": ";
			mText[7 + k * 2].text = Game.Language.ConvertText("Skill-" + hero.config.skills[k] + "-Describe");
			// The description width is 580 minus the name's width, so each pair fits in 580 units.
			mText[7 + k * 2].GetComponent<RectTransform>().sizeDelta = new Vector2(580f - mText[6 + k * 2].preferredWidth, 30f);
			if (k > 0)
			{
				mText[6 + k * 2].GetComponent<RectTransform>().anchoredPosition = new Vector2(20f, positionY);
				mText[7 + k * 2].GetComponent<RectTransform>().anchoredPosition = new Vector2(-20f, positionY);
			}
			positionY -= mText[7 + k * 2].preferredHeight + 10f;
		}
	}
}
