/*
 * A monster actor that takes its stats from a MonsterInfo and trades damage with a Hero on
 * contact. Defend works out both sides' damage and applies it to each. OnBeHit reports a
 * non-lethal hit right away through the attack callback. On a lethal hit it instead stores both
 * damage values and asks GameLogic to confirm the kill, and MonsterKilled reports them with the
 * gold drop. The shared tempArray is cleared and refilled for every callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class Monster : Actor
{
    public int bornIndex;
    private string enemyLastDamage;
    public HP hp;
    private string myLastDamage;

    public Monster()
    {
    }

    public void LoadInfo(MonsterInfo info)
    {
        Init();
        ID = info.ID;
        attribute = new ActorAttribute();
        mBackDistance = 0f;
        mBackHeight = 50f;
        attribute.attack = info.ATK;
        attribute.HP = info.HP;
        attribute.Drop = info.GoldDrop;
        attribute.HPRecover = info.HPRecover;
        // Divides the configured interval by 1000, so 1500 becomes 1.5.
        attribute.recoveInterval = info.config.recoverInterval/1000f;
        attribute.currentHP = attribute.HP.Copy();
    }

    public void Defend(Hero hero)
    {
        // Monsters that are still being born or already dead take no part in the exchange, so
        // neither side is hit.
        if(status == ActorStatus.Born)
        {
            return;
        }
        if(status == ActorStatus.Die)
        {
            return;
        }
        // Both damage values are worked out before either side is hit, so the order of the two
        // OnBeHit calls does not change them.
        Integer damageToReceive = hero.attribute.Damage();
        Integer damageToSend = attribute.Damage();
        OnBeHit(damageToReceive, damageToSend);
        hero.OnBeHit(damageToSend, damageToReceive);
        // The hero is told whether the monster survived the hit.
        hero.OnAttack(!attribute.IsDied());//monster is not died yet
    }

    /*
        核心逻辑：怪物死亡后，可能已经攻打对方
    */
    public void MonsterKilled(ArrayList parameters)
    {
        var retCode = (GenerError) parameters[0];
        // Only a zero return code reports the kill; any other code leaves the stored damage values
        // in place.
        if(retCode == 0)
        {
            if(mOnAttackCallBack != null && !String.IsNullOrEmpty(enemyLastDamage) &&
               !String.IsNullOrEmpty(myLastDamage))
            {
                tempArray.Clear();
                tempArray.Add(enemyLastDamage);
                tempArray.Add(myLastDamage);
                tempArray.Add(attribute.Drop.value);
                mOnAttackCallBack(tempArray);
                // Clearing this makes the check above fail on a repeated reply, so the kill is not
                // reported twice.
                enemyLastDamage = "";
            }
        }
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
        SetStatus(ActorStatus.Idle);
    }

    protected override void OnHurt()
    {
        base.OnHurt();
        SetStatus(ActorStatus.Idle);
    }

    protected override void OnDie()
    {
        base.OnDie();
        if(mOnDieCallBack != null)
        {
            tempArray.Clear();
            tempArray.Add(createID);
            tempArray.Add(levelID);
            tempArray.Add(bornIndex);
            mOnDieCallBack(tempArray);
        }
    }

    public override void OnBeHit(Integer enemyDamage, Integer myDamage)
    {
        attribute.currentHP.Sub(enemyDamage, 0);
        // Checked after the subtraction, so the lethal hit itself switches the monster to Die.
        if(attribute.IsDied())
        {
            SetStatus(ActorStatus.Die);
        }
        else
        {
            SetStatus(ActorStatus.OnHit);
        }
        OnHPChange(enemyDamage, true);
        if(mOnAttackCallBack != null)
        {
            //死亡打击需要在react时取得值激活，否则被打掉
            if(attribute.IsDied())
            {
                // A lethal hit skips the immediate report; these values wait for MonsterKilled.
                enemyLastDamage = enemyDamage.value;
                myLastDamage = myDamage.value;
                GameLogic.Instance.Request_MonsterKilled(levelID, bornIndex, ID, new CallbackWithArray(MonsterKilled));
            }
            else
            {
                tempArray.Clear();
                tempArray.Add(enemyDamage.value);
                tempArray.Add(myDamage.value);
                // Null fills the third slot so listeners always get three entries, matching the
                // confirmed-kill report, which carries the monster's drop there.
                tempArray.Add(null);
                mOnAttackCallBack(tempArray);
            }
        }
    }
}
