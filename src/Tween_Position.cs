using UnityEngine;

/// <summary>
/// Moves the x of this object's RectTransform (anchoredPosition) from m_Start to m_End over
/// m_Time seconds. The owner drives it through OnTimeUpdate; when it arrives, callback is called
/// with index.
/// </summary>
public class Tween_Position : MonoBehaviour
{
    /// <summary>编号，结束时传给回调</summary>
    public int index;
    public float m_Start;
    public float m_End;
    public float m_Time;
    /// <summary>结束回调</summary>
    public CallbackWithInt callback;

    bool m_Playing;
    float m_Elapsed;

    /// <summary>
    /// 从起点开始播放
    /// </summary>
    public void PlayForward()
    {
        m_Elapsed = 0;
        m_Playing = true;
        SetX(m_Start);
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    public void OnTimeUpdate(float deltaTime)
    {
        if (!m_Playing)
        {
            return;
        }

        m_Elapsed += deltaTime;
        float factor = m_Time > 0 ? Mathf.Clamp(m_Elapsed / m_Time, 0f, 1f) : 1f;
        SetX(m_Start + (m_End - m_Start) * factor);

        if (factor >= 1f)
        {
            m_Playing = false;
            if (callback != null)
            {
                callback(index);
            }
        }
    }

    void SetX(float x)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
    }
}
