/*
 * Keeps every live hero and monster and pools their game objects by resource ID, and pools UI
 * items by name. Each resource is loaded once as an inactive template under objectsPoolRoot and
 * then cloned. Create calls give out an ID, but the actor only joins the active set at the next
 * OnFrameUpdate. Recycle calls queue the object, and OnFrameUpdate later moves it back into its
 * pool. Tip panels are updated each frame and leave their list the same deferred way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Character 管理器
/// </summary>
public class Manager_Character : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component has awoken, and the last instance to awake
    /// wins.
    /// </summary>
    public static Manager_Character Instance;

    /// <summary>
    /// Inactive template objects keyed by resource ID or UI item name. Every new instance is cloned
    /// from here, and each template is loaded only on its first use.
    /// </summary>
    Dictionary<string, GameObject> mObjectSimple = new Dictionary<string, GameObject>();
    /// <summary>
    /// Inactive heroes ready for reuse, one queue per resource ID. Queues fill in OnFrameUpdate and
    /// empty in CreateHero.
    /// </summary>
    Dictionary<string, Queue<Hero>> mPlayerObjectPool = new Dictionary<string, Queue<Hero>>();
    /// <summary>
    /// Heroes created since the last OnFrameUpdate. They have an ID but are inactive and not yet in
    /// mActorList.
    /// </summary>
    List<Hero> mPlayerWaitForAdd = new List<Hero>();
    List<Hero> mPlayerWaitForRecycle = new List<Hero>();

    Dictionary<string, Queue<Monster>> mMonsterObjectPool = new Dictionary<string, Queue<Monster>>();
    List<Monster> mMonsterWaitForAdd = new List<Monster>();
    List<Monster> mMonsterWaitForRecycle = new List<Monster>();

    Dictionary<string, Queue<Effect>> mEffectObjectPool = new Dictionary<string, Queue<Effect>>();
    List<Effect> mEffectWaitForRecycle = new List<Effect>();

    List<Tip_Base> mTipPanel = new List<Tip_Base>();
    List<Tip_Base> mTipWaitForRecycle = new List<Tip_Base>();

    /// <summary>
    /// Live actors keyed by createID. Dictionary.Add throws on a duplicate key, so each ID must be
    /// unique while its actor is live.
    /// </summary>
    private Dictionary<int, Actor> mActorList = new Dictionary<int, Actor>();
    private List<Effect> mEffectList = new List<Effect>();

    /// <summary>
    /// Next ID to hand out, raised by one on every CreateHero or CreateMonster. From 0, a hero then
    /// a monster get IDs 0 and 1.
    /// </summary>
    public int mCreateID;

    /// <summary>
    /// Every game object CreateUIItem has handed out, grouped by item name.
    /// </summary>
    Dictionary<string, List<GameObject>> mItemList = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Inactive UI items ready for reuse, keyed by the GameObject name RecycleUIItem sees.
    /// </summary>
    Dictionary<string, Queue<GameObject>> mItemObjectPool = new Dictionary<string, Queue<GameObject>>();

    public Transform objectsPoolRoot;

    Dictionary<ResourceType, List<string>> mLoadResource = new Dictionary<ResourceType, List<string>>();

    /// <summary>
    /// Scratch count shared by each loop in OnFrameUpdate. It is read before each loop starts.
    /// </summary>
    int mRecycleCount;
    float mFrameTime;

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        ResourcePreload();
    }

    /// <summary>
    /// Only drops the template references, so later creates load their templates again through
    /// Game.Resource. Pooled instances stay queued.
    /// </summary>
    public void Reset()
    {
        mObjectSimple.Clear();
    }

    /// <summary>
    /// Order matters here. Live actors update first, then pending adds join, then pending recycles
    /// leave. An actor created during a frame therefore gets its first update on the next frame.
    /// Adds and removals are kept out of the foreach because changing a Dictionary while
    /// enumerating it throws.
    /// </summary>
    public void OnFrameUpdate(float frameTime)
    {
        mFrameTime = frameTime;

        if (mActorList.Count > 0)
        {
            foreach (var item in mActorList.Values)
            {
                item.OnFrameUpdate(frameTime);
            }
        }

        mRecycleCount = mPlayerWaitForAdd.Count;
        if (mRecycleCount > 0)
        {
            for (int i = 0; i < mRecycleCount; i++)
            {
                Hero player = mPlayerWaitForAdd[i];
                // Dictionary.Add throws if this createID is already live, which would abort the
                // rest of this frame's update.
                mActorList.Add(player.createID, player);
                player.gameObject.SetActive(true);
                player.SetStatus(ActorStatus.Born);
            }
            mPlayerWaitForAdd.Clear();
        }

        mRecycleCount = mMonsterWaitForAdd.Count;
        if (mRecycleCount > 0)
        {
            for (int i = 0; i < mRecycleCount; i++)
            {
                Monster monster = mMonsterWaitForAdd[i];

                mActorList.Add(monster.createID, monster);

                monster.gameObject.SetActive(true);
                monster.SetStatus(ActorStatus.Born);
            }
            mMonsterWaitForAdd.Clear();
        }
        #region recycle

        mRecycleCount = mPlayerWaitForRecycle.Count;
        if (mRecycleCount > 0)
        {
            for (int i = 0; i < mRecycleCount; i++)
            {
                Hero p = mPlayerWaitForRecycle[i];
                // Remove returns false without throwing if the ID is absent, for example for a
                // hero that was queued before it was ever added.
                mActorList.Remove(p.createID);

                if (!mPlayerObjectPool.ContainsKey(p.resourceID))
                {
                    mPlayerObjectPool.Add(p.resourceID, new Queue<Hero>());
                }
                // The pool is keyed by the resourceID set when the hero was first instantiated, so
                // it comes back only for the same resource.
                mPlayerObjectPool[p.resourceID].Enqueue(p);
                p.gameObject.SetActive(false);
            }
            mPlayerWaitForRecycle.Clear();
        }

        mRecycleCount = mMonsterWaitForRecycle.Count;
        if (mRecycleCount > 0)
        {
            for (int i = 0; i < mRecycleCount; i++)
            {
                Monster m = mMonsterWaitForRecycle[i];

                mActorList.Remove(m.createID);

                if (!mMonsterObjectPool.ContainsKey(m.resourceID))
                {
                    mMonsterObjectPool.Add(m.resourceID, new Queue<Monster>());
                }
                mMonsterObjectPool[m.resourceID].Enqueue(m);
                m.gameObject.SetActive(false);
            }
            mMonsterWaitForRecycle.Clear();
        }
        #endregion

        if (mTipPanel.Count > 0)
        {
            // This is an index loop and not a foreach, so the list is not enumerated while it may
            // grow. Any removal goes through mTipWaitForRecycle below.
            for (int i = 0; i < mTipPanel.Count; i++)
            {
                mTipPanel[i].OnTimeUpdate(frameTime);
            }
        }

        mRecycleCount = mTipWaitForRecycle.Count;
        if (mRecycleCount > 0)
        {
            for (int i = 0; i < mRecycleCount; i++)
            {
                mTipPanel.Remove(mTipWaitForRecycle[i]);
            }
            mTipWaitForRecycle.Clear();
        }

    }

    /// <summary>
    /// Unlike OnFrameUpdate, this only forwards deltaTime to live actors and never adds or removes
    /// any.
    /// </summary>
    public void OnTimeUpdate(float deltaTime)
    {
        if (mActorList.Count > 0)
        {
            foreach (Actor item in mActorList.Values)
            {
                item.OnTimeUpdate(deltaTime);
            }
        }
    }

    public void ResourcePreload()
    {

    }

    public IEnumerator BattleResourcePreload(List<int> weaponIDs, List<int> monsterIDs, bool mainCity, bool runeSkill)
    {


        // Yields once, so a coroutine running this resumes on the next frame.
        yield return null;
    }

    public void GetAllResourceNeedToLoad(List<int> weaponIDs, List<int> monsterIDs, bool mainCity)
    {
        // The clear is needed because the Add calls below throw if the keys are still present from
        // an earlier call.
        mLoadResource.Clear();

        mLoadResource.Add(ResourceType.Monster, new List<string>());
        mLoadResource.Add(ResourceType.Sound, new List<string>());
    }

    IEnumerator AsyncLoad()
    {
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Returns null only when the template cannot be loaded. The hero comes back inactive and
    /// unregistered until the next OnFrameUpdate activates it and sets Born.
    /// </summary>
    public Hero CreateHero(HeroInfo heroInfo, Vector3 position, Quaternion rotation)
    {
        GameObject player = null;
        Hero p = null;
        HeroConfig config = heroInfo.config;

        if (!mObjectSimple.ContainsKey(config.resourceID))
        {
            GameObject t = Game.Resource.LoadObject(config.resourceID, ResourceType.Hero);
            if (!t)
            {
                return null;
            }

            t.SetActive(false);
            t.name = config.resourceID;
            t.transform.SetParent(objectsPoolRoot);
            t.transform.localPosition = Vector3.zero;
            mObjectSimple.Add(config.resourceID, t);
        }

        if (!mPlayerObjectPool.ContainsKey(config.resourceID))
        {
            mPlayerObjectPool.Add(config.resourceID, new Queue<Hero>());
        }

        // A pooled hero already has its resourceID. Only a fresh clone needs it assigned, below.
        if (mPlayerObjectPool[config.resourceID].Count>0)
        {
            player = mPlayerObjectPool[config.resourceID].Dequeue().gameObject;
            p = player.GetComponent<Hero>();
        }
        else
        {
            player = GameObject.Instantiate<GameObject>(mObjectSimple[config.resourceID]);
            p = player.GetComponent<Hero>();
            p.resourceID = config.resourceID;
        }

        player.transform.position = position;
        player.transform.localRotation = Quaternion.Euler(Vector3.zero);
        player.transform.rotation = rotation;
        player.transform.localScale = Vector3.one;

        p.createID = mCreateID;
        // Stays inactive even when reused. OnFrameUpdate is what activates it, after registering
        // its ID.
        player.SetActive(false);
        p.LoadInfo(heroInfo);

        mCreateID++;

        mPlayerWaitForAdd.Add(p);
        return p;
    }

    public Monster CreateMonster(MonsterInfo monsterInfo, Vector3 position, Quaternion rotation)
    {
        GameObject monsterObject = null;
        // Pooled monsters are reused first, and the template is touched only when the pool for
        // this resource is empty or missing.
        if (mMonsterObjectPool.ContainsKey(monsterInfo.resourceID)
            && mMonsterObjectPool[monsterInfo.resourceID].Count > 0)
        {
            monsterObject = mMonsterObjectPool[monsterInfo.resourceID].Dequeue().gameObject;
        }

        Monster m;
        if (monsterObject == null)
        {
            if (!mObjectSimple.ContainsKey(monsterInfo.resourceID))
            {
                GameObject t = Game.Resource.LoadObject(monsterInfo.resourceID, ResourceType.Monster);
                t.SetActive(false);
                t.name = monsterInfo.resourceID;
                t.transform.SetParent(objectsPoolRoot);
                t.transform.localPosition = Vector3.zero;
                mObjectSimple.Add(monsterInfo.resourceID, t);
            }

            monsterObject = GameObject.Instantiate<GameObject>(mObjectSimple[monsterInfo.resourceID]);
            // Layer 14 is what RecycleSceneObject matches to queue a monster for its pool.
            monsterObject.layer = 14;
            monsterObject.SetActive(true);
            monsterObject.name = "M-" + monsterInfo.ID;

            m = monsterObject.GetComponent<Monster>();
            m.resourceID = monsterInfo.resourceID;
        }
        else
        {
            m = monsterObject.GetComponent<Monster>();
        }

        
        // Recycled objects are parented under objectsPoolRoot, so this moves the monster back to
        // the scene root before it is placed in world space.
        monsterObject.transform.SetParent(null);
        monsterObject.transform.position = position;
        monsterObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        monsterObject.transform.rotation = rotation;
        monsterObject.transform.localScale = Vector3.one;

        m.createID = mCreateID;
        monsterObject.SetActive(false);
        m.LoadInfo(monsterInfo);

        mCreateID++;
        mMonsterWaitForAdd.Add(m);
        return m;
    }

    /// <summary>
    /// Reuses a pooled item with the same itemName, or else clones the template, loading it on
    /// first use. The item is active, at the parent's origin, and uniformly scaled, so a scale of 2
    /// gives (2, 2, 2).
    /// </summary>
    public GameObject CreateUIItem(string path, string itemName, float scale, Transform parent, ResourceType type)
    {
        GameObject go = null;
        if (mItemObjectPool.ContainsKey(itemName) && mItemObjectPool[itemName].Count > 0)
        {
            go = mItemObjectPool[itemName].Dequeue().gameObject;
        }

        if (go == null)
        {
            if (!mObjectSimple.ContainsKey(itemName))
            {
                GameObject t = Game.Resource.LoadUIObject(path, itemName, ResourceType.UI);
                t.SetActive(false);
                t.name = itemName;
                t.transform.SetParent(objectsPoolRoot);
                t.transform.localPosition = Vector3.zero;
                mObjectSimple.Add(itemName, t);
            }

            go = GameObject.Instantiate<GameObject>(mObjectSimple[itemName]);
        }

        // Layer 5 is the only layer RecycleUIItem pools.
        go.layer = 5;
        go.SetActive(true);
        // The name must equal itemName because RecycleUIItem keys its pool by the object's name.
        go.name = itemName;
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(scale, scale, scale);

        // Items that carry a Tip_Base get OnTimeUpdate calls from OnFrameUpdate until they are
        // recycled.
        Tip_Base tip = go.GetComponent<Tip_Base>();
        if (tip != null)
        {
            mTipPanel.Add(tip);
        }

        if (!mItemList.ContainsKey(itemName))
        {
            mItemList.Add(itemName, new List<GameObject> { go });
        }
        else
        {
            mItemList[itemName].Add(go);
        }
        return go;
    }

    /// <summary>
    /// RecycleUIItem does not change mTipPanel directly, since its removal waits for OnFrameUpdate.
    /// So this index loop visits every tip present when it starts.
    /// </summary>
    public void RemoveAllTipPanel()
    {
        for (int i = 0; i < mTipPanel.Count; i++)
        {
            mTipPanel[i].Recycle();
        }
    }

    /// <summary>
    /// Sorts the object by layer: 13 is a hero, 14 a monster and 17 an effect. Every other layer is
    /// still parented under the pool root and deactivated, but it is queued nowhere.
    /// </summary>
    public void RecycleSceneObject(GameObject theObject)
    {
        int layer = theObject.layer;
        switch (layer)
        {
            //主角
            case 13:
                Hero p = theObject.GetComponent<Hero>();
                if (p)
                {
                    // Only queued here. The hero leaves mActorList and enters its pool at the next
                    // OnFrameUpdate.
                    mPlayerWaitForRecycle.Add(p);
                }
                break;
            case 14:
                Monster m = theObject.GetComponent<Monster>();
                if (m)
                {
                    mMonsterWaitForRecycle.Add(m);
                }
                break;

            //特效物体
            case 17:
                Effect e = theObject.GetComponent<Effect>();
                if (!mEffectWaitForRecycle.Contains(e))
                {
                    mEffectWaitForRecycle.Add(e);
                }
                break;
        }

        theObject.transform.SetParent(objectsPoolRoot);
        theObject.SetActive(false);

    }

    public void RecycleUIItem(GameObject theObject)
    {
        // Objects not on layer 5 are only moved under the UI layer root and stay active.
        theObject.transform.SetParent(Controller.Instance.ui.UILayerRoot);
        int layer = theObject.layer;
        switch (layer)
        {
            case 5:
                Tip_Base tip = theObject.GetComponent<Tip_Base>();
                // The Contains check keeps a tip from being queued twice when it is recycled more
                // than once in a frame.
                if (tip != null
                    && !mTipWaitForRecycle.Contains(tip))
                {
                    mTipWaitForRecycle.Add(tip);
                }
                if (mItemObjectPool.ContainsKey(theObject.name))
                {
                    // The Contains check stops the same object from entering the pool twice, which
                    // would let CreateUIItem hand it out to two callers.
                    if (!mItemObjectPool[theObject.name].Contains(theObject))
                    {
                        mItemObjectPool[theObject.name].Enqueue(theObject);
                    }
                }
                else
                {
                    mItemObjectPool.Add(theObject.name, new Queue<GameObject>());
                    mItemObjectPool[theObject.name].Enqueue(theObject);
                }


                theObject.transform.SetParent(objectsPoolRoot);
                theObject.SetActive(false);
                break;

        }
    }

    List<GameObject> addListAsyncLoad = new List<GameObject>();
}
