/*
 * Extends the list's highlight handling so that one shared selectTarget marker sits on the
 * highlighted item, sized to the grid cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_PropList : Item_GeneralList
{
    public Transform selectTarget;
    public override void HighLightState(int index)
    {
        base.HighLightState(index);
        if (selectTarget != null)
        {
            // The marker is parented back to the list and hidden first, so it stays hidden when no
            // item is highlighted and is not left on a recycled item.
            selectTarget.transform.SetParent(transform);
            selectTarget.gameObject.SetActive(false);
            for (int i = 0; i < csList.Count; i++)
            {
                if (csList[i].state == ItemState.HighLight)
                {
                    selectTarget.transform.SetParent(csList[i].transform);
                    selectTarget.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    // The marker takes the grid's cell size, so this path needs mGrid to be a
                    // GridLayoutGroup. Only the first highlighted item receives the marker.
                    selectTarget.transform.GetComponent<RectTransform>().sizeDelta = new Vector2((mGrid as GridLayoutGroup).cellSize.x, (mGrid as GridLayoutGroup).cellSize.y);
                    selectTarget.gameObject.SetActive(true);
                    return;
                }
            }
        }
    }
}
