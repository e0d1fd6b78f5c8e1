using UnityEngine;

/// <summary>
/// Changes the height of this object's RectTransform (sizeDelta.y) over m_Time seconds:
/// PlayForward from m_Start to m_End, PlayReverse from m_End back to m_Start. The owner drives it
/// through OnTimeUpdate; when it arrives, completeCB is called.
/// </summary>
public class Tween_Height : MonoBehaviour
{
    public float m_Start;
    public float m_End;
    public float m_Time;
    /// <summary>结束回调</summary>
    public Callback completeCB;

    bool m_Playing;
    float m_Elapsed;
    float m_From;
    float m_To;

    /// <summary>
    /// 正向播放
    /// </summary>
    public void PlayForward()
    {
        Play(m_Start, m_End);
    }

    /// <summary>
    /// 反向播放
    /// </summary>
    public void PlayReverse()
    {
        Play(m_End, m_Start);
    }

    void Play(float from, float to)
    {
        m_From = from;
        m_To = to;
        m_Elapsed = 0;
        m_Playing = true;
        SetHeight(from);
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
        SetHeight(m_From + (m_To - m_From) * factor);

        if (factor >= 1f)
        {
            m_Playing = false;
            if (completeCB != null)
            {
                completeCB();
            }
        }
    }

    void SetHeight(float height)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
    }
}
