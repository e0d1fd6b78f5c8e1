/*
 * Shows a scrolling chat log by recycling at most 15 Item_Message rows over a message list capped
 * at 100 entries. Init builds rows for the newest messages and jumps to the bottom. AddItem
 * appends a message and either follows it or leaves the view where the user scrolled. Each Update
 * compares the content position with topSpace and botSpace and moves a row from one end to the
 * other, adjusting totalHeight and the content position by that row's height. After any row change
 * DynamicInformation must run so topIndex and botIndex match the first and last row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item_MessageList : MonoBehaviour
{
	public int boxHeight = 670;//显示层的高程
	public int topSpace = 200;//		和上根条相距最小高度
	public int botSpace = 400;//		和下根条相距最小高度

	public CallbackWithInt itemIntCB;//让父类外部接收点击事件
	public CallbackWithInt reachBotCB;//让父类接收是否触碰底部

	public ScrollRect scrollView;

	public LayoutGroup mGrid;
	public RectTransform rectTransform;//内容器的trasnform
	public string itemName;

	public int topIndex;
	public int botIndex;

	private List<Item_Message> areaList = new List<Item_Message>();

	private List<MessageData> messageDatas = new List<MessageData>();//数据源

	public int totalHeight;//总高程

	private int maxAmount = 15;//最大存留数量
	private bool inited;

	public void Init(List<MessageData> datas)
	{
		// Old rows are recycled before the data is replaced.
		Recycle();
		messageDatas.Clear();
		for (int i = 0; i < datas.Count; i++)
		{
			messageDatas.Add(datas[i]);
		}
		
		minIndex = 0;
		maxIndex = messageDatas.Count -1;
		
		areaList = new List<Item_Message>();//修复多次显示的bug
		// Only the newest messages get rows. For 40 messages the loop collects 39 down to 25 and
		// stops at 15 entries; sorting then loads them as 25..39 from top to bottom.
		List<int> indies = new List<int>();
		for (int i = messageDatas.Count-1; i >= 0 ; i--)
		{
			if(messageDatas.Count-1-i >= maxAmount)
			{
				break;
			}
			indies.Add(i);
		}
		indies.Sort();//从小到大进行排序，避免位移方向的错乱
		totalHeight = 0;
		for (int i = 0; i<indies.Count; i++)
		{
			BotManualLoad(indies[i]);
		}
		// Scrolling to the bottom waits until every row's height is counted in totalHeight.
		MoveToLastMessage();
		DynamicInformation();
		inited = true;
		// With fewer than 7 rows the view is clamped; DynamicInformation switches it back to
		// Elastic once there are 7 or more.
		if(areaList.Count<7)
		{
			scrollView.movementType = ScrollRect.MovementType.Clamped;
		}
	}


	public void Recycle()
	{
		for (int i = 0 ; i < areaList.Count; i++)
		{
			areaList[i].Recycle();
			Manager_Character.Instance.RecycleUIItem(areaList[i].gameObject);
		}
		areaList.Clear();
	}


	/// <summary>
	/// topIndex botIndex ;scrollView.movementType
	/// </summary>
	public void DynamicInformation()
	{
		topIndex = -1;
		botIndex = -1;
		// With an empty pool both indices stay -1.
		if(areaList.Count>0)
		{
			topIndex = areaList[0].index;
			botIndex = areaList[areaList.Count-1].index;
		}
		if(areaList.Count>=7 && scrollView.movementType == ScrollRect.MovementType.Clamped)
		{
			scrollView.movementType = ScrollRect.MovementType.Elastic;
		}
	}


	/// <summary>
	/// 在滚动容器里面，固定区域显示最后消息
	/// </summary>
	public void MoveToLastMessage()
	{
		// For example, totalHeight 1200 and boxHeight 670 put the content at y = 531.
		rectTransform.localPosition = new Vector3(0,totalHeight-boxHeight+1,0);//这里+1避免出现因精度问题导致的小数
	}

	/// <summary>
	/// 添加消息，返回值代表是否自动滚动
	/// </summary>
	public bool AddItem(MessageData message)
	{
		// The follow threshold is content height minus box height minus the last row's height. For
		// example, 1200 - 670 - 110 = 420, so a content y above 420 counts as viewing the bottom.
		int state = totalHeight-boxHeight;
		if(areaList.Count > 0)
		{
			state -= areaList[areaList.Count-1].itemSpace;
		}
		if(rectTransform.localPosition.y > state)//在倒数第二个完整消息条滚出显示区域的条件下
		{
			messageDatas.Add(message);
			// Past 100 entries the oldest is dropped. Every row's index and botIndex shift down by
			// one so they keep pointing at the same messages, and botIndex + 1 names the new last
			// entry.
			if(messageDatas.Count > 100)
			{
				messageDatas.RemoveAt(0);
				for (int i = 0; i < areaList.Count; i++)
				{
					areaList[i].index--;
				}
				botIndex--;
			}
			maxIndex = messageDatas.Count -1;
			// A full pool moves its top row to the bottom for the new message; otherwise a new row
			// is created.
			if(areaList.Count == maxAmount)
			{
				BotDynamicLoad();
			}
			else
			{
				BotManualLoad(maxIndex);
			}
			DynamicInformation();
			MoveToLastMessage();
			return true;
		}
		else//位于列表上方，自由滑动
		{
			// The view stays where the user scrolled. A row is added only while the pool has room,
			// or is recycled after the cap drops an entry and the top row already shows minIndex.
			messageDatas.Add(message);
			maxIndex = messageDatas.Count -1;
			if(messageDatas.Count > 100)
			{
				messageDatas.RemoveAt(0);
				maxIndex = messageDatas.Count -1;
				if(topIndex == minIndex)
				{
					BotDynamicLoad();
				}
			}
			else if(areaList.Count<maxAmount)
			{
				BotManualLoad(maxIndex);
			}
			DynamicInformation();
			return false;
		}
	}

	void Update()
	{
		ViewUpdate(Time.deltaTime);
	}

	/// <summary>
	/// minIndex and maxIndex bound the data indices that rows can show. Init and AddItem set
	/// maxIndex to the last entry, replacing the default of 100.
	/// </summary>
	public int minIndex;
	public int maxIndex = 100;


	private void ViewUpdate(float deltaTime)
	{
		if(!inited)
		{
			return;
		}
		if(areaList.Count <= 0)
		{
			return;
		}
		//位置相同，指向同一条数据。
		if(areaList.Count == maxAmount)//已满
		{
			if(topIndex != minIndex)//往上
			{
				if(rectTransform.anchoredPosition.y < topSpace)
				{
					TopDynamicLoad();
					DynamicInformation();
				}
			}
			if(botIndex != maxIndex)//往下
			{
				if(rectTransform.anchoredPosition.y > botSpace)
				{
					BotDynamicLoad();
					DynamicInformation();
				}
			}
			// Past the bottom (y above totalHeight - boxHeight), reachBotCB is called with 1 on
			// every frame while this holds.
			if(rectTransform.anchoredPosition.y > totalHeight - boxHeight)
			{
				if(reachBotCB != null)
				{
					reachBotCB(1);
				}
			}
		}
		else//未满相当于tabledview直接重排，保留部分代码
		{
			// With a partial pool, scrolling past botSpace while data remains below creates a new
			// row for the next index instead of recycling. With 9 or more rows, reaching the
			// bottom is reported.
			if(botIndex == areaList[areaList.Count-1].index && botIndex != maxIndex)
			{
				if(rectTransform.anchoredPosition.y > botSpace)
				{
					BotManualLoad(areaList[areaList.Count-1].index+1);
					DynamicInformation();
					return;
				}
			}
			else if(areaList.Count >= 9 && rectTransform.anchoredPosition.y > totalHeight - boxHeight)
			{
				if(reachBotCB != null)
				{
					reachBotCB(1);
				}
			}
		}
	}
	/// <summary>
	/// 向下加载一行
	/// </summary>
	public void BotManualLoad(int index)
	{
		// The row is created through Manager_Character under the grid. Its height is added to
		// totalHeight and the content moves down by the same amount.
		Item_Message item = Manager_Character.Instance.CreateUIItem("UI/NItem/",itemName,1f,mGrid.transform,ResourceType.UI).transform.GetComponent<Item_Message>();
		item.index = index;
		item.Init(messageDatas[index]);
		item.itemIntCB = new CallbackWithInt(ItemClicked);
		item.transform.SetAsLastSibling();
		totalHeight += item.itemSpace;
		rectTransform.localPosition -= new Vector3(0,item.itemSpace,0);
		areaList.Add(item);
	}

	/// <summary>
	/// 向上加载一行
	/// </summary>
	public void TopManualLoad(int index)
	{
		
	}

	/// <summary>
	/// 向下动态加载一行
	/// </summary>
	public void BotDynamicLoad()
	{
		// Needs a non-empty pool and a valid botIndex + 1. The top row's height leaves
		// totalHeight, the row is rebound to botIndex + 1 and moved to the end, then its new
		// height is added and the content moves down by it.
		totalHeight-= areaList[0].itemSpace;
		Item_Message item = areaList[0];
		int index = botIndex + 1;
		item.index = index;
		item.Init(messageDatas[index]);
		item.itemIntCB = new CallbackWithInt(ItemClicked);
		areaList.RemoveAt(0);
		areaList.Add(item);
		item.transform.SetAsLastSibling();
		totalHeight += item.itemSpace;
		rectTransform.localPosition -= new Vector3(0,item.itemSpace,0);
	}
	/// <summary>
	/// 往上动态加载一行（根据底下来计数数据有问题会直接crash）
	/// </summary>
	public void TopDynamicLoad()
	{
		// Mirrors BotDynamicLoad and needs topIndex of at least 1. The bottom row is rebound to
		// topIndex - 1 and made the first sibling, and the content moves up by its new height.
		totalHeight -= areaList[areaList.Count-1].itemSpace;
		Item_Message item = areaList[areaList.Count-1];
		int index = topIndex - 1;
		item.index = index;
		item.Init(messageDatas[index]);
		item.itemIntCB = new CallbackWithInt(ItemClicked);
		areaList.RemoveAt(areaList.Count-1);
		areaList.Insert(0,item);
		item.transform.SetAsFirstSibling();
		totalHeight += item.itemSpace;
		rectTransform.localPosition += new Vector3(0,item.itemSpace,0);
	}
	
	/// <summary>
	/// 消息点击回调分发 参数为该消息的索引
	/// </summary>
	public void ItemClicked(int index)
	{
		// The index passed on is the message's position in messageDatas, not the row's position in
		// the pool.
		if(itemIntCB != null)
		{
			itemIntCB(index);
		}
	}
}
