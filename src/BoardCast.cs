/*
 * Shows short local notices and scrolls queued world messages across a fixed set of banner slots.
 * Init must run before the other methods, because it sets the singleton and creates the world
 * message queue. BoardMessage either shows the notice panel for 1.5 seconds or queues the text.
 * OnTimeUpdate advances every tween and moves at most one queued message per call into the next
 * slot, chosen round-robin by currentIndex. AddMessage places a slot and starts its tween, and
 * TweenEnd, set as that tween's callback, hides the slot and frees it by decrementing usedAmount.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BoardCast : MonoBehaviour
{
    /// <summary>广播系统单例</summary>
    public static BoardCast Instance;
    /// <summary>文本信息</summary>
    public Text mNotice;
    /// <summary>文本信息</summary>
    public Text[] mText;
    /// <summary>文本背景</summary>
    public Image[] mImg;
    /// <summary>文本位置</summary>
    public RectTransform[] mRect;
    /// <summary>文本动画</summary>
    public Tween_Position[] mTween;
    /// <summary>当前播放编号</summary>
    public int currentIndex;
    /// <summary>正在使用数量</summary>
    public int usedAmount;
    /// <summary>世界消息列表</summary>
    public List<string> worldMessages;
    /// <summary>提示界面</summary>
    Tip_Disconnect m_TipDisconnect;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        Instance = this;
        ////隐藏各个组件
        for (int i = 0 ; i < mImg.Length ; i++)
        {
            mImg[i].gameObject.SetActive(false);
        }

        ////设置文本
        mNotice.color = ColorDefine.colorWhiteText;
        for (int i = 0 ; i < mText.Length ; i++)
        {
            mText[i].color = ColorDefine.colorWhiteText;
        }

        for (int i = 0 ; i < mTween.Length ; i++)
        {
            // Each tween is given its slot number, which is the same index AddMessage and TweenEnd
            // use for mText, mImg and mRect.
            mTween[i].index = i;
        }

        ////首次进游戏都没有信息
        worldMessages = new List<string>();
        // With no slot in use and currentIndex at 0, the first world message goes into slot 0 and
        // starts at x = -10.
        usedAmount = 0;
        currentIndex = 0;
    }

    /// <summary>
    /// 播放信息
    /// <param name="msg">信息</param>
    /// <param name="type">信息类型</param>
    /// </summary>
    public void BoardMessage(string msg, BoardType type = BoardType.Self)
    {
        switch (type)
        {
            case BoardType.Self:

                // CancelInvoke drops any pending DisplayEnd, and any other Invoke on this
                // behaviour, so a new notice stays up a full 1.5 seconds instead of being hidden
                // by an older timer.
                CancelInvoke();

                mNotice.transform.parent.gameObject.SetActive(true);
                mNotice.text = Game.Language.ConvertText(msg);
                Invoke("DisplayEnd", 1.5f);
                break;
            // Every type other than Self is only queued here, with no language conversion.
            // OnTimeUpdate shows the raw text later.
            default:
                {
                    ////加入到世界消息中
                    worldMessages.Add(msg);
                }
                break;
        }
    }

    /// <summary>
    /// 信息结束
    /// </summary>
    public void DisplayEnd()
    {
        // Clears the text and hides the panel that BoardMessage and ShortOfResource opened.
        mNotice.text = "";
        mNotice.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 资源不足
    /// </summary>
    /// <param name="propID">道具ID</param>
    public void ShortOfResource(int propID)
    {
        // The notice text is the prop's configured shortNotice. It is converted and timed the same
        // way as a Self message.
        PropConfig sendData = Game.Data.GetPropConfig(propID);

        CancelInvoke();

        mNotice.transform.parent.gameObject.SetActive(true);
        mNotice.text = Game.Language.ConvertText(sendData.shortNotice);
        Invoke("DisplayEnd", 1.5f);
    }

    /// <summary>
    /// 资源消耗
    /// </summary>
    /// <param name="propID">资源ID</param>
    /// <param name="amount">数量</param>
    public void ShortOfResource(int propID, int amount)
    {
    }

    /// <summary>
    /// 显示连接断开
    /// </summary>
    public void Disconnect(int errorCode)
    {
        Debug.Log("Disconnect: " + errorCode);

        // Code 1 is logged but shows no tip.
        if (errorCode == 1)
        {
            return;
        }

        // While the stored tip reference is alive, later calls create nothing. Before the tip
        // appears, every other tip panel is removed.
        if (m_TipDisconnect == null)
        {
            Manager_Character.Instance.RemoveAllTipPanel();
            GameObject obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Disconnect"
                , 1f, Controller.Instance.ui.UILayerRoot, ResourceType.UI);

            m_TipDisconnect = obj.GetComponent<Tip_Disconnect>();
            m_TipDisconnect.Init(errorCode);
        }
    }

    /// <summary>
    /// 道具提示
    /// </summary>
    public void PropTip(int propID)
    {
        Debug.Log("PropTip: " + propID);
        // Unlike Disconnect, each call creates a new prop tip.
        GameObject obj = Manager_Character.Instance.CreateUIItem("UI/NItem/", "Tip_Prop"
            , 1f, Controller.Instance.ui.UILayerRoot, ResourceType.UI);
        obj.GetComponent<Tip_Prop>().Init(propID);
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="deltaTime">增量时间</param>
    public void OnTimeUpdate(float deltaTime)
    {
        for (int i = 0 ; i < mTween.Length ; i++)
        {
            mTween[i].OnTimeUpdate(deltaTime);
        }

        // A message is taken only when some slot is free, meaning usedAmount is below the tween
        // count. At most one is taken per call, so a burst of queued messages enters one update at
        // a time.
        if (usedAmount != mTween.Length && worldMessages.Count > 0)
        {
            AddMessage(currentIndex, worldMessages[0]);
            worldMessages.RemoveAt(0);

            // currentIndex wraps to 0 after the last slot, so with three tweens the slots fill 0,
            // 1, 2, 0, and so on.
            if (currentIndex != mTween.Length - 1)
            {
                currentIndex ++;
            }
            else
            {
                currentIndex = 0;
            }
            usedAmount ++;
            mImg[4].gameObject.SetActive(usedAmount > 0);
        }
    }

    /// <summary>
    /// 消息处理
    /// <param name="index">文本框编号</param>
    /// <param name="msg">信息</param>
    /// </summary>
    public void AddMessage(int index, string msg)
    {
        mImg[index].gameObject.SetActive(true);
        mText[index].text = msg;
        // The banner is 40 wider than the rendered text and 44 high. Text 260 wide gives a width
        // of 300.
        mRect[index].sizeDelta = new Vector2(40 + mText[index].preferredWidth, 44);

        if (usedAmount == 0)
        {
            mRect[index].anchoredPosition = new Vector2(-10, mRect[index].anchoredPosition.y);
        }
        else
        {
            // checkIndex is the slot filled just before this one, wrapping from 0 to the last
            // slot, so the new banner is spaced behind it.
            int checkIndex = 0;

            if (index == 0)
            {
                checkIndex = mText.Length - 1;
            }
            else
            {
                checkIndex = index - 1;
            }

            // If the previous banner's x is still right of -10, the new one starts 100 past its
            // right edge. For example, x = 50 with width 300 gives 450.
            if (mRect[checkIndex].anchoredPosition.x > -10)
            {
                mRect[index].anchoredPosition = new Vector2(100 + mRect[checkIndex].anchoredPosition.x + mRect[checkIndex].sizeDelta.x, mRect[index].anchoredPosition.y);
            }
            else if (Mathf.Abs(mRect[checkIndex].anchoredPosition.x) + 10 < mRect[checkIndex].sizeDelta.x)
            {
                // Otherwise, if part of the previous banner is still unscrolled, the new one
                // starts 100 beyond that remainder. For example, x = -110 with width 300 gives 100
                // + (300 - 110 - 10) = 280.
                mRect[index].anchoredPosition = new Vector2(100 + (mRect[checkIndex].sizeDelta.x - Mathf.Abs(mRect[checkIndex].anchoredPosition.x) - 10), mRect[index].anchoredPosition.y);
            }
            else
            {
                // The previous banner has scrolled fully past, so the new one starts at -10.
                mRect[index].anchoredPosition = new Vector2(-10, mRect[index].anchoredPosition.y);
            }
        }

        mTween[index].m_Start = mRect[index].anchoredPosition.x;
        // The end lies the banner width plus (screen width - 350) to the left, and the time is
        // distance / 100, a speed of 100 units per second. Starting at 280 with width 200 on a
        // 1920-wide screen gives an end of -1770 and a time of 20.5 seconds.
        mTween[index].m_End = -mRect[index].sizeDelta.x - (Controller.Instance.ui.screenSize.x - 350f);
        mTween[index].m_Time = Mathf.Abs(mTween[index].m_End - mTween[index].m_Start) / 100f;

        mTween[index].PlayForward();
        mTween[index].callback = TweenEnd;
    }

    /// <summary>
    /// 动画结束
    /// <param name="index">文本框编号</param>
    /// </summary>
    public void TweenEnd(int index)
    {
        mImg[index].gameObject.SetActive(false);
        // Decrementing here is what lets OnTimeUpdate move the next queued message into a free
        // slot.
        usedAmount --;
        mImg[4].gameObject.SetActive(usedAmount > 0);
    }
}
