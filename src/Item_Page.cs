/*
 * Acts as one tab button that can stand for a prop type, task type, shop type or message type,
 * depending on which InitAs method is called. Each InitAs method stores its enum, sets the
 * localized label and rebinds the click to report the row index. Prop and task tabs also keep the
 * player, so after UpdateStateOn(true) a notice marker follows the player's OnOtherUpdate event.
 * SetState swaps the label color and background sprite only for the Camp message type.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Page : Item_General
{
	public Image[] mImg;
	public Text[] mText;
	public Button mBtn;

	public Image mNotice;

	private PropType myData;
	private TaskType myData2;
	public int type;//1:物品，2:任务
	private PlayerData player;
	private ShopType myData3;
	private MessageType myData4;

	public void InitAsPropType(object obj)
	{
		myData = (PropType)obj;
		// type and player are set only by the prop and task inits; OnNoticeUpdate uses them to
		// choose its rules.
		player = UILogic.Instance.GetPlayer();
		type = 1;
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		mNotice.enabled = false;
		switch (myData)
		{
		case PropType.None:
			mText[0].text = Game.Language.ConvertText("QuanBu");
			break;
		case PropType.Horse:
			mText[0].text = Game.Language.ConvertText("ZuoQi");
			break;
		case PropType.Hallow:
			mText[0].text = Game.Language.ConvertText("ShengWu");
			break;
		case PropType.Artifact:
			mText[0].text = Game.Language.ConvertText("ShenQi");
			break;
		case PropType.Weapon:
			mText[0].text = Game.Language.ConvertText("BingQi");
			break;
		case PropType.Contribution:
			mText[0].text = Game.Language.ConvertText("GongJi");
			break;
		case PropType.Glory:
			mText[0].text = Game.Language.ConvertText("WuXun");
			break;
		case PropType.Physical:
			mText[0].text = Game.Language.ConvertText("ShiLi");
			break;
		// Training leaves the label as it was.
		case PropType.Training:
			break;
		}
		SetState(ItemState.Normal);
	}

	public void InitAsTaskType(object obj)
	{
		myData2 = (TaskType)obj;
		
		player = UILogic.Instance.GetPlayer();
		type = 2;
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		mNotice.enabled = false;
		switch (myData2)
		{
		case TaskType.NormalTask:
			mText[0].text = Game.Language.ConvertText("PuTongRenWu");
			break;
		case TaskType.RoyalMission:
			mText[0].text = Game.Language.ConvertText("ChaoTingShiMing");
			break;
		case TaskType.Recycle:
			mText[0].text = Game.Language.ConvertText("JiaoNaQianLiang");
			break;
		}
		SetState(ItemState.Normal);
	}

	/// <summary>
	/// Each call with true adds one handler and refreshes at once, and a matching call with false
	/// is needed to detach it. Nothing happens while player is null.
	/// </summary>
	public void UpdateStateOn(bool on)
	{
		if(player == null)
		{
			return;
		}
		if(on)
		{
			player.OnOtherUpdate += OnNoticeUpdate;
			OnNoticeUpdate(-1);
		}
		else
		{
			player.OnOtherUpdate -= OnNoticeUpdate;
		}
	}

	public void OnNoticeUpdate(int eventID)
	{
		// The notice is hidden first, so categories with no rule stay hidden. eventID is not used,
		// so any player update rechecks the state.
		mNotice.enabled = false;
		if(player == null || mNotice == null)
		{
			return;
		}
		if(type==1)
		{
			switch (myData)
			{
			case PropType.Weapon:
				// OtherNotice gets a fixed number per tab: weapon 4, horse 3, normal task 7, royal
				// mission 8.
				mNotice.enabled = player.OtherNotice(4);
				break;
			case PropType.Horse:
				mNotice.enabled = player.OtherNotice(3);
				break;
			}
		}
		else if (type==2)
		{
			switch (myData2)
			{
			case TaskType.NormalTask:
				mNotice.enabled = player.OtherNotice(7);
				break;
			case TaskType.RoyalMission:
				mNotice.enabled = player.OtherNotice(8);
				break;
			}
		}
	}

	/// <summary>
	/// The shop and message inits leave player and type as they were.
	/// </summary>
	public void InitAsShopType(object obj)
	{
		myData3 = (ShopType)obj;
		
		mNotice.enabled = false;
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		switch (myData3)
		{
		case ShopType.DiamondShop:
			mText[0].text = Game.Language.ConvertText("HuangJinShangCheng");
			break;
		case ShopType.GiftShop:
			mText[0].text = Game.Language.ConvertText("TeHuiLiBao");
			break;
		case ShopType.VipShop:
			mText[0].text = Game.Language.ConvertText("VIPChongZhi");
			break;
		case ShopType.DiamondBuy:
			mText[0].text = Game.Language.ConvertText("HuangJinShangDian");
			break;
		case ShopType.GoldShop:
			mText[0].text = Game.Language.ConvertText("TongQianShangDian");
			break;
		case ShopType.FodderShop:
			mText[0].text = Game.Language.ConvertText("LiangCaoShangDian");
			break;
		}
		SetState(ItemState.Normal);
	}

	public void InitAsMessageType(object obj)
	{
		myData4 = (MessageType)obj;
		mNotice.enabled = false;
		mBtn.onClick.RemoveAllListeners();
		mBtn.onClick.AddListener(()=>{
			itemIntCB(index);
		});
		// No message type sets a label, so the text keeps its previous value.
		switch (myData4)
		{
		case MessageType.Camp:
			break;
		case MessageType.Guild:
			break;
		case MessageType.Personal:
			break;
		}
	}

	/// <summary>
	/// state is always stored, but restyling happens only when myData4 is MessageType.Camp. myData4
	/// is assigned only in InitAsMessageType, so after the other inits it keeps whatever value it
	/// already held.
	/// </summary>
	public override void SetState (ItemState state)
	{
		this.state = state;
		if(myData4 == MessageType.Camp)
		{
			if(state == ItemState.Normal)
			{
				mText[0].color = ColorDefine.colorButtonNormalText;
				mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common,"Button_Normal_Page",mImg[0]);
			}
			else
			{
				mText[0].color = ColorDefine.colorButtonHighText;
				mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Common,"Button_Highlight_Page",mImg[0]);
			}
		}
	}
}
