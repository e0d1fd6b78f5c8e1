/*
 * Base game character that holds identity, stats and an ActionController, and drives its behavior
 * through a status state machine. SetStatus stores the status, starts the matching animation and
 * chooses which handler mOnStatusUpdate runs. OnFrameUpdate then steps the animation and calls
 * that handler every frame. OnTimeUpdate handles HP regeneration over time and reports it through
 * OnHPChange to mOnHPChangeCallBack. Subclasses override the virtual Set and On methods. The Born
 * and Die handlers wait for the animation's isComplete before they fire the born callback or
 * recycle the object.
 */
using System.Collections;
using UnityEngine;

public class Actor : MonoBehaviour
{
    public int ID;
    public int createID;
    public string resourceID;
    public MoveType moveType = MoveType.DirectionMove;
    public int levelID;
    public bool faceRight;
    public int actorType;
    public float mBackDistance;
    public float mBackHeight;
    public int currentSkillID;

    /// <summary>
    /// Handler for the current status. It is null after None, and it is left unchanged by the
    /// statuses from Sleep through Vertigo.
    /// </summary>
    protected Callback mOnStatusUpdate;

    public CallbackWithInt mOnBornCallBack;
    public CallbackWithArray mOnDieCallBack;
    public CallbackWithInt mOnHPChangeCallBack;
    public CallbackWithArray mOnAttackCallBack;

    public ActorStatus status;
    public ActionController actionControl;
    public Vector3 destination;
    public ActorAttribute attribute;
    private float mHPRecoverTime;
    protected Vector3 mDirection;
    /// <summary>
    /// Shared buffer for callback arguments. It is cleared and refilled on each use, so a receiver
    /// that keeps the list will see it overwritten.
    /// </summary>
    protected ArrayList tempArray = new ArrayList();
    protected float mFrameTime;

    #region 初始化
    /// <summary>
    /// Must run before any SetStatus call, because PlayBehavior looks up actions in the dictionary
    /// that actionControl.Init fills.
    /// </summary>
    protected virtual void Init()
    {
        actionControl.Init();
        mHPRecoverTime = 0;
    }
    #endregion

    #region 时间更新
    public virtual void OnTimeUpdate(float deltaTime)
    {
        if (status == ActorStatus.Die)
            return;

        // A recoveInterval of 0 turns regeneration off. Otherwise HP regenerates only while
        // IsFullHP() is positive. For example, with a 2 s interval and 0.5 s ticks, HPRecover is
        // added on every fourth tick, and the timer restarts at 0.
        if (attribute.recoveInterval != 0 && attribute.IsFullHP() > 0)
        {
            mHPRecoverTime += deltaTime;
            if (mHPRecoverTime >= attribute.recoveInterval)
            {
                mHPRecoverTime = 0;
                attribute.currentHP.Add(attribute.HPRecover, 0);
                // A negative result after the addition means HP went past its maximum, so
                // currentHP is set back from HP.
                if (attribute.IsFullHP() < 0)
                {
                    attribute.currentHP = attribute.HP.Copy();
                }
                OnHPChange(attribute.HPRecover, false);
            }
        }
    }
    #endregion

    #region 帧更新
    public virtual void OnFrameUpdate(float frameTime)
    {
        mFrameTime = frameTime;

        if (actionControl != null)
        {
            // The animation steps before the status handler runs, so a handler sees an isComplete
            // that was set in this same frame.
            actionControl.OnFrameUpdate(frameTime);
        }

        if (mOnStatusUpdate != null)
        {
            mOnStatusUpdate();
        }
    }
    #endregion
    #region 血量变化
    /// <summary>
    /// The base version ignores value and sub, and passes only HPPercentage to the listener.
    /// </summary>
    protected virtual void OnHPChange(Integer value, bool sub)
    {
        if (mOnHPChangeCallBack != null)
        {
            mOnHPChangeCallBack(attribute.HPPercentage);
        }
    }
    #endregion
    #region 设置目标坐标
    public void SetDestination(Vector3 newPosition)
    {
        destination = newPosition;
        // Unit vector from the current local position. If destination equals the position, Unity's
        // normalized returns the zero vector.
        mDirection = (destination - transform.localPosition).normalized;
    }
    #endregion

    #region 设置状态
    /// <summary>补间结束调用, 外部接口</summary>
    protected virtual void SetNoneStatus()
    {
        SetStatus(ActorStatus.None);
    }

    protected virtual void SetBornStatus()
    {
        SetStatus(ActorStatus.Born);
    }

    protected virtual void SetMoveStatus()
    {
        SetStatus(ActorStatus.Move);
    }

    protected virtual void SetIdleStatus()
    {
        SetStatus(ActorStatus.Idle);
    }

    protected virtual void SetKnockBackStatus()
    {
        SetStatus(ActorStatus.KnockBack);
    }

    protected virtual void SetHitStatus()
    {
        SetStatus(ActorStatus.OnHit);
    }

    protected virtual void SetDieStatus()
    {
    }

    protected virtual void SetReliveStatus()
    {
        SetStatus(ActorStatus.Relive);
    }

    protected virtual void SetClimbStatus()
    {
        SetStatus(ActorStatus.Climb);
    }
    #endregion

    #region 统一状态管理
    public void SetStatus(ActorStatus actorStatus)
    {
        status = actorStatus;
        // The animation is chosen before the handler. status has already been updated, so the
        // handler and any PlayBehavior results match the new state.
        actionControl.PlayBehavior(actorStatus);
        switch (actorStatus)
        {
            case ActorStatus.None:
                Debug.Log("ActorStatus.None: "+createID);
                mOnStatusUpdate = null;
                break;
            case ActorStatus.Born:
                mOnStatusUpdate = OnBorn;
                break;
            case ActorStatus.Move:
                mOnStatusUpdate = OnMove;
                break;
            case ActorStatus.KnockBack:
                mOnStatusUpdate = OnKnockBack;
                break;
            case ActorStatus.OnHit:
                mOnStatusUpdate = OnHurt;
                break;
            case ActorStatus.Die:
                mOnStatusUpdate = OnDie;
                break;
            case ActorStatus.Relive:
                mOnStatusUpdate = OnRelive;
                break;
            case ActorStatus.Climb:
                mOnStatusUpdate = OnClimb;
                break;
            case ActorStatus.Idle:
                mOnStatusUpdate = OnIdle;
                break;
            // These statuses keep whatever handler was set before.
            case ActorStatus.Sleep:
                break;
            case ActorStatus.Emotion:
                break;
            case ActorStatus.Standby:
                break;
            case ActorStatus.Skill:
                break;
            case ActorStatus.OnHitInAir:
                break;
            case ActorStatus.Weak:
                break;
            case ActorStatus.Vertigo:
                break;
        }
    }
    #endregion

    #region 状态更新函数
    protected virtual void OnBorn()
    {
        // Waits for the born animation to finish, or for isComplete being true because there was
        // no animation. It then fires the callback once and clears it.
        if (!actionControl.isComplete)
            return;
        if (mOnBornCallBack != null)
        {
            mOnBornCallBack(createID);
            mOnBornCallBack = null;
        }
    }

    protected virtual void OnMove()
    {
    }

    protected virtual void OnHurt()
    {
        if (!actionControl.isComplete)
            return;
    }

    protected virtual void OnKnockBack()
    {

    }

    protected virtual void OnIdle()
    {

    }

    protected virtual void OnDie()
    {
        if (!actionControl.isComplete)
            return;
        // Returns the object to Manager_Character once the death animation has finished.
        Manager_Character.Instance.RecycleSceneObject(this.gameObject);
    }

    protected virtual void OnRelive()
    {
    }

    protected virtual void OnClimb()
    {

    }
    #endregion

    #region
    public virtual void Kill()
    {
        // Death goes through SetStatus, so the Die animation plays and OnDie takes over the frame
        // updates.
        SetStatus(ActorStatus.Die);
    }

    public virtual void OnBeHit(Integer enemyDamage, Integer myDamage)
    {

    }
    #endregion
}
