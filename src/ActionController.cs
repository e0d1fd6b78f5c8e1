/*
 * Plays frame-by-frame sprite animations on a UI Image, with one SpriteAction for each
 * ActorStatus. Init builds the status lookup from actionList, and PlayBehavior picks an action and
 * resets the counters. The owner must call OnFrameUpdate every frame, which steps frames at FBS
 * per second. isComplete turns true when a non-looping action ends or when the status has no
 * action; Actor's status handlers poll this flag. FrameCount, FBS and Loop read from the current
 * action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionController : MonoBehaviour
{
    /// <summary>
    /// Replaced by PlayBehavior, which leaves it null for a status with no entry; OnFrameUpdate
    /// then does nothing.
    /// </summary>
    private SpriteAction mCurrentAction = new SpriteAction();
    public Image ImageSource;
    public string mActionConfig;
    public List<SpriteAction> actionList;
    [HideInInspector]
    public BoxCollider colliderControll;

    public int mFrameIndex;
    public bool IsPlaying;
    public float PlayTime;
    public Dictionary<ActorStatus, SpriteAction> mActionDict = new Dictionary<ActorStatus, SpriteAction>();

    public int FrameCount
    {
        get
        {
            return mCurrentAction.FrameCount;
        }
    }

    public float FBS
    {
        get
        {
            return mCurrentAction.FBS;
        }
    }

    public bool Loop
    {
        get
        {
            return mCurrentAction.loop;
        }
    }
    /// <summary>
    /// Time gathered since the last frame step. It is reset to 0 rather than reduced, so any time
    /// left over past the interval is dropped.
    /// </summary>
    public float mDetla;
    public bool isComplete;

    public void Init()
    {
        if (colliderControll == null)
        {
            colliderControll = GetComponent<BoxCollider>();
        }
        mActionDict.Clear();
        if (actionList != null && actionList.Count > 0)
            for (int i = 0; i < actionList.Count; i++)
            {
                // Dictionary.Add throws when two actionList entries share a status, and the later
                // entries are then never added.
                mActionDict.Add(actionList[i].status, actionList[i]);
            }
    }

    public void Play()
    {
        IsPlaying = true;
    }

    public void Pause()
    {
        IsPlaying = false;
    }

    public void Resume()
    {
        if(!IsPlaying)
            IsPlaying = true;
    }

    public void Stop()
    {
        Debug.Log("Stop");
        PlayTime = 0;
        mDetla = 0;
        mFrameIndex = 0;
        // Shows frame 0 of the current action, so a finished non-looping animation goes back to
        // its first sprite.
        SetSprite(mFrameIndex);
        IsPlaying = false;
    }

    public void Rewind()
    {
        mDetla = 0;
        mFrameIndex = 0;
        SetSprite(mFrameIndex);
        Play();
    }

    public void PlayBehavior(ActorStatus status)
    {
        // If the status has no action, isComplete is set true right away, so the handlers that
        // wait on it go on at once.
        mCurrentAction = null;
        if (mActionDict.ContainsKey(status))
        {
            mCurrentAction = mActionDict[status];
            PlayTime = 0;
            mDetla = 0;
            mFrameIndex = 0;
            isComplete = false;
            // No sprite is set here. The first step in OnFrameUpdate moves to index 1 when playing
            // forward, or wraps from -1 to the last frame when playing backward.
            Play();
        }
        else
            isComplete = true;
    }

    private void SetSprite(int index)
    {
        ImageSource.sprite = mCurrentAction.spriteNames[index];
        ImageSource.SetNativeSize();
    }

    public void OnFrameUpdate(float deltaTime)
    {
        if (mCurrentAction == null)
            return;
        if (!IsPlaying || FrameCount == 0)
            return;
        PlayTime += deltaTime;
        mDetla += deltaTime;
        // For example, with FBS 10 a step happens once mDetla goes past 0.1 s. If FBS is 0, the
        // threshold is infinity and no step ever happens.
        if (mDetla > 1f / FBS)
        {
            mDetla = 0;
            if (mCurrentAction.forward)
            {
                mFrameIndex++;
            }
            else
            {
                mFrameIndex--;
            }
            // With FrameCount 4 played forward, the index goes 1, 2, 3, then reaches 4. It then
            // wraps to 0 if the action loops, or stops and completes if it does not.
            if (mFrameIndex >= FrameCount)
            {
                if (Loop)
                {
                    mFrameIndex = 0;
                }
                else
                {
                    Stop();
                    // Set after Stop, because Stop does not touch the flag.
                    isComplete = true;
                    return;
                }
            }
            else if (mFrameIndex < 0)
            {
                if (Loop)
                {
                    mFrameIndex = FrameCount - 1;
                }
                else
                {
                    Stop();
                    isComplete = true;
                    return;
                }
            }
            SetSprite(mFrameIndex);
        }
    }
}
