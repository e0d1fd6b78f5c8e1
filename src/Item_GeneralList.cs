/*
 * Builds and manages a column of Item_General entries under a LayoutGroup, one per data object,
 * and routes their clicks outward through itemIntCB and itemArrCB. csList holds the live entries
 * in on-screen order; topIndex and botIndex hold the data indices of its first and last entries,
 * or -1 when it is empty. With mDynamicLoad on, OnTimeUpdate compares the content's y position
 * with thresholds and rebinds the last or first entry to the previous or next data object.
 * DynamicInformation must run after Init to set those thresholds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Item_GeneralList : MonoBehaviour 
{
    public int amountOfDisplay = 10;
    public CallbackWithInt itemIntCB;
    public CallbackWithArray itemArrCB;

    public RectTransform rectTransform;
    public LayoutGroup mGrid;
    public bool mDynamicLoad = false;
    public string itemName;

    /// <summary>
    /// Scroll thresholds and row height; only DynamicInformation sets them (MoveToIndex also sets
    /// itemSpace), so they stay 0 until it runs.
    /// </summary>
    private float topSpace;
    private float botSpace;
    private float itemSpace;

    public int topIndex = 0;
    public int botIndex = 0;
    public int selectIndex = 0;

    public List<Item_General> csList = new List<Item_General>();
    protected List<object> mDataList;

    public virtual void Init(List<object> objectList)
    {
        // Old entries are returned to Manager_Character before new ones are made, so calling Init
        // again replaces the list rather than appending to it.
        Recycle();
        mDataList = objectList;

        // Falls back to a LayoutGroup on this object and to that group's RectTransform, so both
        // fields may be left unset.
        if (mGrid == null)
        {
            mGrid = transform.GetComponent<LayoutGroup>();
        }

        if (rectTransform == null)
        {
            rectTransform = mGrid.transform.GetComponent<RectTransform>();
        }

        // Every data object gets its own entry here; dynamic loading later only rebinds existing
        // entries to other data.
        for (int i = 0; i < objectList.Count; i++)
        {
            var item = NewItem(itemName);
            item.transform.SetAsLastSibling();
            item.index = i;
            item.Init(objectList[i]);
            csList.Add(item);
        }

        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }

    public void DynamicInformation()
    {
        // Init keeps the data list; one that was never set counts as empty.
        if (mDataList == null)
            {
            mDataList = new List<object>();
        }

        // The cast used as a condition is true only when the group is a GridLayoutGroup; any other
        // layout leaves the thresholds unchanged.
        if (mDynamicLoad && mGrid != null && mGrid as GridLayoutGroup)
        {
            // Example: cellSize.y 100, spacing.y 10 and a content height of 1000 give topSpace
            // 200, botSpace 800 and itemSpace 110.
            topSpace = (mGrid as GridLayoutGroup).cellSize.y * 2;
            botSpace = rectTransform.sizeDelta.y - topSpace;
            itemSpace = (mGrid as GridLayoutGroup).cellSize.y + (mGrid as GridLayoutGroup).spacing.y;
        }

        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }

    public virtual Item_General NewItem(string itemName)
    {
        // Entries are created by Manager_Character from UI/NItem/ and parented to the grid. Their
        // callbacks point back at this list, so every click passes through ItemClicked or
        // ButtonClicked.
        Item_General item = Manager_Character.Instance.CreateUIItem("UI/NItem/",itemName, 1, mGrid.transform, ResourceType.UI).GetComponent<Item_General>();                                                                     
        item.itemIntCB = ItemClicked;
        item.itemArrCB = ButtonClicked;
        return item;
    }

    public void ResetPosition()
    {
       
    }

    public void MoveToIndex(int index)
    {
        // Needs mGrid to be a GridLayoutGroup. Index 3 with itemSpace 110 puts the content at y =
        // 2.5 * 110 = 275; index 0 puts it at 0.
        itemSpace = (mGrid as GridLayoutGroup).cellSize.y + (mGrid as GridLayoutGroup).spacing.y;
        if (index != 0)
        {
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, (index - 0.5f) * itemSpace);
        }
        else
        {
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
        }
    }

    public void Recycle()
    {
        for (int i = 0; i < csList.Count; i++)
        {
            // Each entry's own Recycle runs before its object is handed back to Manager_Character.
            csList[i].Recycle();
            Manager_Character.Instance.RecycleUIItem(csList[i].gameObject);
        }

        csList.Clear();
    }

    public virtual void OnTimeUpdate(float deltaTime)
    {
        if (csList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < csList.Count; i++)
        {
            csList[i].OnTimeUpdate(deltaTime);
        }

        // topIndex 0 means the first data object is already shown, and botIndex equal to the last
        // data index means the end is shown, so neither load reaches past the data.
        if (mDynamicLoad && mGrid != null)
        {
            if (topIndex != 0 && rectTransform.anchoredPosition.y < topSpace)         // 顶部检测
            {
                TopDynamicLoad();
            }

            if (botIndex != (mDataList.Count - 1) && rectTransform.anchoredPosition.y > botSpace)       // 底部检测
            {
                BotDynamicLoad();
            }
        }
        
    }

    public void TopDynamicLoad()
    {
        // The bottom entry is rebound to the data just above topIndex and moved to the front of
        // both csList and the sibling order. The window shifts up one row without creating
        // objects.
        Item_General item = csList[csList.Count - 1];
        object obj = mDataList[topIndex - 1];
        item.index = topIndex - 1;
        item.Init(obj);

        csList.RemoveAt(csList.Count - 1);
        csList.Insert(0, item);
        item.transform.SetAsFirstSibling();

        // Putting a row at the top pushes the others down by itemSpace; moving the content up by
        // the same amount keeps them where they were on screen.
        rectTransform.localPosition = rectTransform.localPosition + new Vector3(0, itemSpace, 0);

        // Refreshes topIndex and botIndex from the reordered csList.
        DynamicInformation();
    }

    public void BotDynamicLoad()
    {
        // Mirror of TopDynamicLoad: the top entry takes the data just below botIndex and moves to
        // the end.
        Item_General item = csList[0];
        object obj = mDataList[botIndex + 1];
        item.index = botIndex + 1;
        item.Init(obj);

        item.transform.SetAsLastSibling();

        // The content drops by itemSpace to offset the row taken from the top.
        rectTransform.localPosition = rectTransform.localPosition - new Vector3(0, itemSpace, 0);

        csList.RemoveAt(0);
        csList.Add(item);

        DynamicInformation();
    }

    public virtual void HighLightState(int index)
    {
        // This assumes csList holds consecutive data indices starting at topIndex, so the entry
        // for index sits at position index - topIndex. With topIndex 5, index 7 lights csList[2]
        // and sets every other entry Normal. Indices outside the window change nothing.
        if (index >= topIndex && index <= botIndex)
        {
            for (int i = 0; i < csList.Count; i++)
            {
                if (i != index - topIndex)
                {
                    csList[i].SetState(ItemState.Normal);
                }
                else
                {
                    csList[i].SetState(ItemState.HighLight);
                }
            }
        }
    }

    public virtual void ItemClicked(int index)
    {
        if (itemIntCB != null)
        {
            // The outside callback runs before selectIndex and the highlight are updated.
            itemIntCB(index);
        }
        selectIndex = index;

        HighLightState(index);
    }

    public virtual void ButtonClicked(ArrayList parameters)
    {
        if (itemArrCB != null)
        {
            itemArrCB(parameters);
        }
    }

    public int FindIndex(int ID)
    {
        // Only live entries are searched, so an ID whose entry is not in csList returns -1.
        var condition = csList.Find(delegate (Item_General o) {
            return o.ID == ID;
        });
        if (condition != null)
        {
            return condition.index;
        }

        return -1;
    }

    public virtual void IndexUpdate(int index, int newIndex)
    {
        // index here is a position in csList, not a data index; an out-of-range position is
        // ignored.
        if (csList.Count > index)
        {
            csList[index].index = newIndex;
        }
    }

    public virtual void ItemUpdate(int index, object obj)
    {
        csList[index].Init(obj);
    }

    public virtual void AddItem(int index, object obj)
    {
        // Entries from the insert position on are captured before the insert so they can be
        // renumbered and reordered afterwards.
        List<Item_General> items = new List<Item_General>();
        if (csList.Count > index)
        {
            for (int i = index; i < csList.Count; i++)
            {
                items.Add(csList[i]);
            }
        }

        var item = NewItem(itemName);
        // The new entry is first placed last in the hierarchy. Re-appending each captured entry
        // after it then makes the sibling order match csList: entries 0..3 with AddItem(2) end as
        // 0, 1, new, 3, 4.
        item.transform.SetAsLastSibling();
        item.index = index;
        item.Init(obj);
        csList.Insert(index,item);

        if (items.Count > 0)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].index++;
                items[i].transform.SetAsLastSibling();
            }
        }

        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }

    public virtual void RemoveItem(int index)
    {
        // An out-of-range position removes nothing, but topIndex and botIndex are still recomputed
        // below.
        if (csList.Count > index)
        {
            List<Item_General> items = new List<Item_General>();
            for (int i = index; i < csList.Count; i++)
            {
                items.Add(csList[i]);
            }

            // The entry is recycled and returned to Manager_Character before it leaves csList. The
            // captured entries then have their index lowered by one and are re-appended in order.
            csList[index].Recycle();
            Manager_Character.Instance.RecycleUIItem(csList[index].gameObject);
            csList.RemoveAt(index);

            if (items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].index--;
                    items[i].transform.SetAsLastSibling();
                }
            }
        }

        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }
    }
}
