/*
 * Initializes the building items from mData and then bobs the whole list between y = -8 and y =
 * 10, each leg taking interval seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_BuildingList : Item_GeneralList
{
    public List<BuildingInfo> mData;

    public bool animate;
    public float animationTimer;
    public bool top = false;
    float min = -8;
    float max = 10;
    float interval = 4;
    float yPosition;

    public void Init()
    {
        for(int i = 0; i < mData.Count; i ++)
        {
            if (csList.Count > i)
            {
                csList[i].Init(mData[i]);
                csList[i].index = i;
                csList[i].itemIntCB = ItemClicked;
            }
        }
        topIndex = -1;
        botIndex = -1;
        if (csList.Count > 0)
        {
            topIndex = csList[0].index;
            botIndex = csList[csList.Count - 1].index;
        }

        // Each Init flips top, so each call starts the opposite direction.
        top = !top;
        animationTimer = interval;
        animate = true;
    }

    /// <summary>
    /// Counts the timer down from interval by Time.deltaTime. With top set, y moves linearly from
    /// 10 to -8, otherwise from -8 to 10; halfway (timer 2 of 4) y is 1 either way. At zero the
    /// direction flips and the timer resets, so the motion continues until animate is cleared.
    /// </summary>
    public override void OnTimeUpdate(float deltaTime)
    {
        if (animate)
        {
            animationTimer -= Time.deltaTime;
            if (animationTimer > 0)
            {
                if (top)
                {
                    yPosition = min + (max - min) * animationTimer / interval;
                }
                else
                {
                    yPosition = max + (min - max) * animationTimer / interval;
                }

                rectTransform.anchoredPosition = new Vector2(0, yPosition); ;
            }
            else
            {
                top = !top;
                animationTimer = interval;
                animate = true;
            }
        }
    }
}
