/*
 * Plays a staggered reward reveal for a list of props. Init creates a hidden Item_Reward for each
 * prop and schedules three timed actions for it: show, start its tween, hide. OnTimeUpdate
 * advances an elapsed clock, runs and removes every action whose time has passed, and forwards the
 * tick to each item. Hiding the last item recycles the popup along with all its items.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tip_PropReward : Tip_Base
{
    List<Item_Reward> m_PropList = new List<Item_Reward>();

    enum State
    {
        Display = 1,
        TweenStart,
        TweenEnd
    }

    Dictionary<int, System.Timers.Timer> timerDict = new Dictionary<int, System.Timers.Timer>();
    List<ItemAction> timelist = new List<ItemAction>();

    class ItemAction
    {
        public float time;
        public int index;
        public int state;//1 display; 2,mTween.PlayForward 3，hide
        public bool done;
    }

    public RectTransform rect;

    public float timeStart = 0;

    public void Init(List<PropData> datas)
    {
        rect.anchoredPosition = new Vector2(0, 0);
        rect.sizeDelta = new Vector2(0, 0);

        // Reparenting to the UI root lets the popup outlive the tip that created it.
        transform.SetParent(Controller.Instance.ui.UILayerRoot);

        m_PropList.Clear();
        timerDict.Clear();
        timelist.Clear();

        for (int i = 0; i < datas.Count; i++)
        {
            Item_Reward itemReward = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Item_Reward", 1f, transform, ResourceType.UI).GetComponent<Item_Reward>();
            itemReward.index = i;
            itemReward.Init(datas[i]);
            itemReward.gameObject.SetActive(false);
            m_PropList.Add(itemReward);

            ItemAction itemRewardAction = new ItemAction();
            // Item i appears at 0.2 + 0.5i seconds, tweens 0.3 s later and hides 1.1 s after that.
            // Example: item 2 shows at 1.2, tweens at 1.5 and hides at 2.6.
            itemRewardAction.time = 0.2f + 0.5f * i;
            itemRewardAction.index = i;
            itemRewardAction.state = (int)State.Display;
            timelist.Add(itemRewardAction);

            ItemAction itemRewardAction2 = new ItemAction();
            itemRewardAction2.time = itemRewardAction.time + 0.3f;
            itemRewardAction2.index = i;
            itemRewardAction2.state = (int)State.TweenStart;
            timelist.Add(itemRewardAction2);

            ItemAction itemRewardAction3 = new ItemAction();
            itemRewardAction3.time = itemRewardAction2.time + 1.1f;
            itemRewardAction3.index = i;
            itemRewardAction3.state = (int)State.TweenEnd;
            timelist.Add(itemRewardAction3);

        }
        // Resetting the clock lets a reused popup replay its schedule from zero.
        timeStart = 0;
    }


    public override void Recycle()
    {
        for (int i = 0; i < m_PropList.Count; i++)
        {
            // Each child item is recycled separately before this object is.
            Manager_Character.Instance.RecycleUIItem(m_PropList[i].gameObject);
        }

        m_PropList.Clear();

        base.Recycle();
    }

    public override void OnTimeUpdate(float deltaTime)
    {
        if (timelist.Count > 0)
        {
            timeStart += deltaTime;

            for (int i = 0; i < timelist.Count; i++)
            {
                if (!timelist[i].done && timelist[i].time < timeStart)
                {
                    DoAction(timelist[i].time, timelist[i].state, timelist[i].index);
                    // Removing an entry shifts later entries down, so i is decremented to avoid
                    // skipping the next one.
                    timelist.RemoveAt(i);
                    i--;
                }
            }
        }

        for (int i = 0; i < m_PropList.Count; i++)
        {
            m_PropList[i].OnTimeUpdate(deltaTime);
        }
    }

    public void DoAction(float interval, int state, int index)
    {
        switch ((State)state)
        {
            case State.Display:
                m_PropList[index].gameObject.SetActive(true);
                break;

            case State.TweenStart:
                if (m_PropList.Count > index)
                {
                    m_PropList[index].mTween.PlayForward();
                }
                break;

            case State.TweenEnd:
                m_PropList[index].gameObject.SetActive(false);
                // Items hide in index order, so hiding the last index means the whole schedule has
                // finished.
                if (index == m_PropList.Count - 1)      //执行动画完后删除，有可能动画在列表为空时执行
                {
                    Recycle();
                }
                break;

        }
    }
}
