/*
 * Health bar and floating combat numbers for one Monster. Init hooks the monster's attack and HP
 * callbacks, places the anchors from the monster's collider and clears earlier numbers. Each
 * OnAttack spawns up to three text items and adds one entry to each of the three item lists plus a
 * 0.5 s timer, so index i in all four lists belongs to the same hit. OnTimeUpdate counts the
 * timers down and recycles each hit's items when its timer expires. Recycle() returns every item
 * to the pool and empties the lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HP : MonoBehaviour
{
    public Callback dropCB;
    public Transform HPPosition;
    public Transform hitPosition;
    public Transform defPosition;
    public Transform dropPosition;
    public Slider HPSlider;
    public List<GameObject> mHitList = new List<GameObject>();
    public List<GameObject> mDefList = new List<GameObject>();
    public List<GameObject> mDropList = new List<GameObject>();
    public List<float> recycleList = new List<float>();
    /// <summary>
    /// Count of hits recorded since the last full Recycle. It is also the index the next hit's
    /// items will take.
    /// </summary>
    private int mIndex;
    public int AttachLevelID;
    public int MonsterCreateID;
    private Monster mTarget;

    #region 初始化
    public void Init(Monster init_monster)
    {
        mTarget = init_monster;
        MonsterCreateID = mTarget.createID;
        init_monster.mOnAttackCallBack = OnAttack;
        init_monster.mOnHPChangeCallBack = OnHPChange;
        BoxCollider my_collider = init_monster.actionControl.colliderControll;
        // For a collider of size (80,120), the bar sits at (0,120), hit numbers at (0,105) and
        // defense numbers at (±40,60) on the side the monster faces.
        HPPosition.localPosition = new Vector3(0, my_collider.size.y , 0);
        hitPosition.localPosition = HPPosition.localPosition - new Vector3(0, 15, 0);
        defPosition.localPosition = new Vector3(init_monster.faceRight ? my_collider.size.x / 2 : -my_collider.size.x / 2, my_collider.size.y / 2, 0);
        dropPosition.localPosition = new Vector3(0, 20, 0);
        // The slider is as wide as the collider.
        HPSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(my_collider.size.x, 22.5f);
        // Starts with a full, visible bar and no leftover numbers.
        OnHPChange(100);
        Recycle();
    }
    #endregion

    #region
    public void OnHPChange(int percentage)
    {
        // The bar is hidden at 0 or below. A percentage of 50 gives a slider value of 0.5.
        HPPosition.gameObject.SetActive(percentage > 0);
        HPSlider.value = percentage / 100.0f;
    }

    public void OnAttack(ArrayList parameters)
    {
        // parameters holds the hit value, the defense value and the drop text, in that order. "0"
        // or an empty drop means nothing is shown, and a non-string third element makes the cast
        // throw.
        string hit = parameters[0].ToString();
        //掉血特效, 默认启用
        if (hit != "0")
        {
            mHitList.Add(Manager_Character.Instance.CreateUIItem("UI/", "Value", 1, hitPosition, ResourceType.UI));
            // Indexing with mIndex works because each list gets exactly one entry per call, so
            // before the Add its count equals mIndex.
            Text text = mHitList[mIndex].GetComponent<Text>();
            text.color = Color.white;
            text.text = hit;
        }
        else
        {//掉血特效未启用
            // A null placeholder keeps the three lists aligned by hit.
            mHitList.Add(null);
        }

        string def = parameters[1].ToString();
        if (def != "0")
        {
            mDefList.Add(Manager_Character.Instance.CreateUIItem("UI/", "Value", 1, defPosition, ResourceType.UI));
            Text text = mDefList[mIndex].GetComponent<Text>();
            text.color = Color.red;
            text.text = def;
        }
        else
        {
            mDefList.Add(null);
        }

        string drop = (string)parameters[2];
        if (!string.IsNullOrEmpty(drop))
        {
            mDropList.Add(Manager_Character.Instance.CreateUIItem("UI/", "Value", 1, dropPosition, ResourceType.UI));
            Text text = mDropList[mIndex].GetComponent<Text>();
            text.color = Color.yellow;
            text.text = drop;
        }
        else
        {
            mDropList.Add(null);
        }
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);
        // Each hit's numbers stay for 0.5 s.
        recycleList.Add(0.5f);
        mIndex++;
    }

    public void OnTimeUpdate(float deltaTime)
    {
        // Timers that are already at 0 are skipped, so each hit is recycled only once. Entries are
        // set to null rather than removed, so the lists grow until Recycle() is called.
        int l = mIndex;
        for (int i = 0; i < l; i++)
        {
            if (recycleList.Count > i)
            {
                if (recycleList[i] > 0)
                {
                    recycleList[i] -= deltaTime;
                    if (recycleList[i] <= 0)
                    {
                        Recycle(i);
                    }
                }
            }
        }
    }

    public void Recycle()
    {
        int l = mHitList.Count;
        for (int i = 0; i < l; i++)
        {
            if (mHitList[i] != null)
            {
                Manager_Character.Instance.RecycleUIItem(mHitList[i].gameObject);
                mHitList[i] = null;
            }
        }

        l = mDefList.Count;
        for (int i = 0; i < l; i++)
        {
            if (mDefList[i] != null)
            {
                Manager_Character.Instance.RecycleUIItem(mDefList[i].gameObject);
                mDefList[i] = null;
            }
        }

        l = mDropList.Count;
        for (int i = 0; i < l; i++)
        {
            if (mDropList[i] != null)
            {
                Manager_Character.Instance.RecycleUIItem(mDropList[i].gameObject);
                mDropList[i] = null;
            }
        }

        mHitList.Clear();
        mDefList.Clear();
        mDropList.Clear();
        recycleList.Clear();
        mIndex = 0;
    }

    private void Recycle(int deleteIndex)
    {
        if (mHitList.Count > deleteIndex && mHitList[deleteIndex] != null)
        {
            Manager_Character.Instance.RecycleUIItem(mHitList[deleteIndex].gameObject);
            mHitList[deleteIndex] = null;
        }
        if (mDefList.Count > deleteIndex && mDefList[deleteIndex] != null)
        {
            Manager_Character.Instance.RecycleUIItem(mDefList[deleteIndex].gameObject);
            mDefList[deleteIndex] = null;
        }
        if (mDropList.Count > deleteIndex && mDropList[deleteIndex] != null)
        {
            Manager_Character.Instance.RecycleUIItem(mDropList[deleteIndex].gameObject);
            mDropList[deleteIndex] = null;
            // dropCB fires once, on the first drop item recycled, and is then cleared.
            if (dropCB != null)
            {
                dropCB();
                dropCB = null;
            }
        }
    }
    #endregion
}
