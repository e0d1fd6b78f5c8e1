/*
 * Player character built on Actor. LoadInfo sets up the base action lookup, the knockback
 * distances and a fresh attribute set. Collisions with objects on the box layer pass their Box to
 * boxCallBack. After the born handling it switches to Move, and Move falls back to Idle when
 * moveSpeed is not positive. On death it reports createID and levelID through mOnDieCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hero : Actor
{
    /// <summary>
    /// Compared with GameObject.layer indices of colliding objects.
    /// </summary>
    private const int LandLayer = 14;
    private const int BoxLayer = 5;

    public Callback<Box> boxCallBack;
    public float mClimbTime;
    private float mClimbHalfTime;

    public void LoadInfo(HeroInfo info)
    {
        // Must come first so the action dictionary exists before any status change.
        base.Init();
        mBackDistance = 100;
        mBackHeight = 50;
        attribute = new ActorAttribute();
        attribute.HP = new Integer(0);
        attribute.currentHP = new Integer(0);
        SetAttribute(info);
    }

    public void SetAttribute(HeroInfo info)
    {
        ID = info.ID;
        attribute.moveSpeed = 200;
        // Only ID comes from info; speed, attack, critical strike and strike damage are fixed
        // values.
        attribute.attack = new Integer(1);
        attribute.criticalStrike = 1;
        attribute.strikeDamage = 1;
    }

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.layer == LandLayer)
        {
        }
        else if (collisionInfo.gameObject.layer == BoxLayer)
        {
            if (boxCallBack != null)
            {
                // GetComponent returns null when the object has no Box, and that null is passed
                // on.
                Box box = collisionInfo.gameObject.GetComponent<Box>();
                boxCallBack(box);
            }
        }
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.layer == LandLayer)
        {
        }
    }

    private void OnCollisionExit(Collision collisionInfo)
    {
    }

    protected override void SetBornStatus()
    {
        base.SetBornStatus();
    }

    protected override void SetHitStatus()
    {
        base.SetHitStatus();
    }

    protected override void OnBorn()
    {
        base.OnBorn();
        SetStatus(ActorStatus.Move);
    }

    protected override void OnMove()
    {
        base.OnMove();
        if (attribute.moveSpeed <= 0)
        {
            SetIdleStatus();
            return;
        }
        else
        {
            switch (moveType)
            {
                case MoveType.MouseMove:
                    break;
                default:
                    break;
            }
        }
    }

    protected override void OnKnockBack()
    {
        switch (moveType)
        {
            default:
                break;
        }
    }

    protected override void OnClimb()
    {

    }

    protected override void OnDie()
    {
        base.OnDie();
        if (mOnDieCallBack != null)
        {
            // Reuses the shared buffer, with createID first and levelID second.
            tempArray.Clear();
            tempArray.Add(createID);
            tempArray.Add(levelID);
            mOnDieCallBack(tempArray);
        }
    }

    public override void OnBeHit(Integer enemyDamage, Integer myDamage)
    {
        // Only lowers currentHP. The switch to Die happens in OnAttack when IsDied reports true.
        attribute.currentHP.Sub(enemyDamage, 0);
    }
    #region 工具函数
    public void SetPosition(Vector3 newPos)
    {
        transform.localPosition = newPos;
    }
    #endregion

    #region 动画函数
    public void ClimbStart(int levelID)
    {
    }

    public void ClimbHalf()
    {
    }

    public void ClimbOver()
    {
    }

    public void OnAttack(bool knockBack)
    {
        if (attribute.IsDied())
        {
            SetStatus(ActorStatus.Die);
            return;
        }
    }

    public void KnockBackUp()
    {
    }

    public void KnockBackDown()
    {
    }

    public void KnockBackComplete()
    {
    }
    #endregion
}
