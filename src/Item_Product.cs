/*
 * Shows one timed event as a product slot. Init loads the reward icon, starts the event's timer if
 * it has no start yet, and then polls TimeLeft once a second through InvokeRepeating. Once
 * timeCost seconds have passed since startTime, mImg[1] appears and NextRound starts a wobble that
 * OnTimeUpdate drives between min and max degrees; after each burst the wobble pauses for five
 * seconds before repeating. Init and Recycle both call CancelInvoke, so a reused slot stops the
 * previous event's polling and any scheduled burst.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Item_Product : Item_General
{
    public Image[] mImg;
    public Button[] mBtn;
    public RectTransform mRect;
    public bool animate = false;
    public float animationTimer;
    DateTime startTime;
    GameEvent myData;

    public float totalTime = 5;
    float min = -10;
    float max = 10;
    float interval = 0.2f;

    public bool left = false;
    float zRotate;
    public override void Init(object obj)
    {
        CancelInvoke();
        if (!inited)
        {
            inited = true;
            mBtn[0].onClick.AddListener(() =>
            {
                itemIntCB(index);
            });
        }

        myData = obj as GameEvent;
        // When there are several reward keys, the icon ends up showing the last key the loop
        // enumerates.
        mImg[0].gameObject.SetActive(myData.config.propReward.Count > 0);
        foreach (int itemKey in myData.config.propReward.Keys)
        {
            PropConfig prop = Game.Data.GetPropConfig(itemKey);
            mImg[0].sprite = Game.Resource.LoadSprite(SpriteType.Item, prop.sprite, mImg[0]); 
        }
            
        // A startTicker of 0 is treated as not started, so the current time is passed to TimeCost
        // before startTime is read below.
        if (myData.startTicker==0)
        {
            myData.TimeCost(Tools.GetIntTime(Tools.Now()));
        }

        mImg[1].gameObject.SetActive(false);
        startTime = myData.startTime;
        Debug.Log("startTime: "+ startTime);
        InvokeRepeating("TimeLeft", 0f, 1f);

    }

    public override void Recycle()
    {
        CancelInvoke();
    }

    public void TimeLeft()
    {
        // While startTicker stays 0, the slot never changes state.
        if (myData.startTicker != 0)
        {
            if ((Tools.Now() - startTime).TotalSeconds < myData.timeCost)
            {
                if (mImg[1].gameObject.activeSelf)
                {
                    mImg[1].gameObject.SetActive(false);
                }
            }
            else
            {
                // The activeSelf check makes NextRound fire once, on the transition to finished,
                // rather than on every one-second poll.
                if (!mImg[1].gameObject.activeSelf)
                {
                    NextRound();
                    mImg[1].gameObject.SetActive(true);

                }
            }
        }
    }
    public void NextRound()
    {
        // Each burst runs totalTime 3 seconds of swings lasting interval 0.2 s each, which is
        // about 15 swings before the pause.
        totalTime = 3;
        left = false;
        animationTimer = interval;
        animate = true;
    }

    public override void OnTimeUpdate(float deltaTime)
    {
        if (animate)
        {
            animationTimer -= Time.deltaTime;
            if (animationTimer > 0)
            {
                if (left)
                {
                    // Going left, the angle runs from max to min as the timer drains, and going
                    // right it runs from min to max. For example, with the timer at 0.1 of 0.2 the
                    // angle is 0 in either direction.
                    zRotate = min + (max - min) * animationTimer / interval;
                }
                else
                {
                    zRotate = max + (min - max) * animationTimer / interval;
                }
                mImg[1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, zRotate));
            }
            else
            {
                // At the end of a swing the remaining burst time drops by one interval, and the
                // direction flips while any time is left.
                animate = false;
                totalTime -= interval;
                if (totalTime > 0)
                {
                    left = !left;
                    animationTimer = interval;
                    animate = true;
                }
                else
                {
                    mImg[1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    // The image is set upright again and the next burst is scheduled in 5 s; a
                    // CancelInvoke from Init or Recycle drops that schedule.
                    Invoke("NextRound", 5.0f);
                }
            }

        }
    }
}
