/*
 * Shows one timed event row, such as fishing or hunting, driven by a GameEvent. An event that has
 * not started (startTicker 0) shows a start button with an optional cost and remaining count. A
 * started event shows a progress slider and a speed-up button, which TimeLeft refreshes every
 * second and swaps for a claim button when time is up. Button presses become a parameter list of
 * row index, operation code and, for speed-up, seconds left, sent through itemArrCB. Recycle stops
 * the repeating TimeLeft call when the row is released.
 */
using UnityEngine;
using System.Diagnostics;
using UnityEngine.UI;

public class Item_PhysicalEvent : Item_General
{
	public enum Operater
	{
		Start,
		Increase,
		End,
	}

	public Text[] mText;
	public Image[] mImg;
	public Button[] mBtn;
	public Slider mSlider;
	public Item_Cost mCost;

	/// <summary>
	/// 从服务器获取的事件开始时间
	/// </summary>
	private System.DateTime startTime;

	private GameEvent myData;
	public override void Init(object obj)
	{
		// Any ticker left from the row's previous data is stopped before rebinding.
		CancelInvoke();
		if(!inited)
		{
			inited = true;
			// Listeners are added only once. ItemClicked reads myData when a button is pressed, so
			// the same listeners serve later data.
			mBtn[0].onClick.AddListener(()=>{
				ItemClicked(0);
			});
			mBtn[1].onClick.AddListener(()=>{
				ItemClicked(1);
			});
			mSlider.interactable = false;
			mText[0].color = ColorDefine.colorOrangeText;
			mText[1].color = ColorDefine.colorWhiteText;
			mText[2].color = ColorDefine.colorGrayText;
			mText[3].color = ColorDefine.colorWhiteText;
		}
		myData = obj as GameEvent;

		//根据类型设置文字内容
		switch ((UserAttribute)myData.eventID)
		{
		case UserAttribute.TimeFish:
			mText[0].text = Game.Language.ConvertText("DiaoYu");
			mText[1].text = Game.Language.ConvertText("DiaoYuJiangLi");
			mText[2].text = Game.Language.ConvertText("DiaoYu");
			break;
		case UserAttribute.TimeHunt:
			mText[0].text = Game.Language.ConvertText("DaLie");
			mText[1].text = Game.Language.ConvertText("DaLieJiangLi");
			mText[2].text = Game.Language.ConvertText("DaLie");
			break;
		case UserAttribute.TimeKongFu:
			mText[0].text = Game.Language.ConvertText("LianWu");
			mText[1].text = Game.Language.ConvertText("LianWuJiangLi");
			mText[2].text = Game.Language.ConvertText("LianWu");
			break;
		case UserAttribute.TimeRead:
			mText[0].text = Game.Language.ConvertText("DuShu");
			mText[1].text = Game.Language.ConvertText("DuShuJiangLi");
			mText[2].text = Game.Language.ConvertText("DuShu");
			break;
		case UserAttribute.TimeDiscover:
			mText[0].text = Game.Language.ConvertText("TanSuo");
			mText[1].text = Game.Language.ConvertText("TanSuoJiangLi");
			mText[2].text = Game.Language.ConvertText("PaiQian");
			break;
		case UserAttribute.TimeExpedite:
			mText[0].text = Game.Language.ConvertText("ZhengTaoZeiKou");
			mText[1].text = Game.Language.ConvertText("ZhengTaoZeiKouJiangLi");
			mText[2].text = Game.Language.ConvertText("PaiQian");
			break;
		}



		// This resets to the not-started layout. For a started event, button 0 stays hidden until
		// TimeLeft finds the event finished.
		mBtn[0].gameObject.SetActive(myData.startTicker == 0);
		mBtn[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.5f,0);
		mCost.gameObject.SetActive(false);
		mSlider.gameObject.SetActive(false);
		mBtn[1].gameObject.SetActive(false);
		mText[4].gameObject.SetActive(false);
		if(myData.startTicker == 0)
		{
			if(myData.propCost != null && myData.propCost.Count > 0)
			{
				mCost.gameObject.SetActive(true);
				mCost.Init(myData.propCost[0]);
				// When a cost is shown, the start button moves up 10 units.
				mBtn[0].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.5f,10);
			}
			// The count appears only when more than one run is allowed. It is red at 0 or below
			// and green otherwise, so 2/3 is green.
			if(myData.maxAmount>1)
			{
				mText[4].gameObject.SetActive(true);
				mText[4].color = myData.currentAmount <= 0 ? ColorDefine.colorRedText : ColorDefine.colorGreenText;
				mText[4].text = myData.currentAmount+"/"+myData.maxAmount;
			}
		}
		else
		{
			//赋值再查询时间开始的时间
			startTime = myData.startTime;
			mSlider.gameObject.SetActive(true);
			mBtn[1].gameObject.SetActive(true);
			UnityEngine.Debug.Log("startTime: "+startTime);
			// TimeLeft runs immediately and then every second until CancelInvoke.
			InvokeRepeating("TimeLeft",0,1);
		}
	}

	public override void Recycle ()
	{
		CancelInvoke();
	}

	/// <summary>
	/// 体力变更回调
	/// </summary>
	public void PhysicalUpdate(int propID,int propAmount)
	{
		// Only the first cost entry is tracked, and only when its propID matches.
		if(myData.propCost != null && myData.propCost.Count > 0 && myData.propCost[0].propID == propID)
		{
			myData.propCost[0].lastNumber = propAmount;
			mCost.Init(myData.propCost[0]);
		}
	}

	public void ItemClicked(int buttonIndex)//进入只可能按钮单击，否则反悔提示
	{
		// Button 0 means start (code 0) before the event runs and claim (code 2) after it has
		// started, since TimeLeft only shows it again once time is up.
		if(buttonIndex == 0)
		{
			if(myData.startTicker == 0)
			{
				parameters.Clear();
				parameters.Add(index);
				parameters.Add(0);//开始
				if(itemArrCB != null)
				{
					itemArrCB(parameters);
				}
			}
			else
			{
				parameters.Clear();
				parameters.Add(index);
				parameters.Add(2);//领取
				if(itemArrCB != null)
				{
					itemArrCB(parameters);
				}
			}
		}
		else if(buttonIndex == 1 && myData.startTicker!=0)
		{
			// Seconds left is timeCost minus whole elapsed seconds, so 600 - (int)250.7 = 350.
			// Nothing is sent once it reaches 0.
			int seconds = myData.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;
			if(seconds > 0)
			{
				parameters.Clear();
				parameters.Add(index);
				parameters.Add(1);//加速
				parameters.Add(seconds);//剩余秒数
				if(itemArrCB != null)
				{
					itemArrCB(parameters);
				}
			}
		}
	}

	public void TimeLeft()
	{
		if(myData.startTicker != 0)
		{
			if((Tools.Now() - startTime).TotalSeconds < myData.timeCost)
			{
				//可以加速
				int timeLeft = myData.timeCost - (int)(Tools.Now() - startTime).TotalSeconds;
				
				mBtn[1].gameObject.SetActive(true);
				mSlider.gameObject.SetActive(true);
				// Progress is elapsed time over total time. With timeCost 600 and 350 seconds
				// left, the slider shows 250/600 ≈ 0.42.
				mSlider.value = (float)(myData.timeCost - timeLeft)/myData.timeCost;
				mText[3].text = Tools.TimeFormFullTime(timeLeft);
			}
			else
			{
				//时间结束，切换为领取按钮
				if(mSlider.gameObject.activeSelf)
				{
					mBtn[1].gameObject.SetActive(false);
					mSlider.gameObject.SetActive(false);
					mText[2].text = Game.Language.ConvertText("LingQu");
					mBtn[0].gameObject.SetActive(true);
					mCost.gameObject.SetActive(false);
				}
			}
		}
	}
}
