/*
 * Indexes the UI objects under a dialog root by GameObject name so they can be fetched with the
 * string indexer, and destroys them again on reset. A dialog with no parent id is a root dialog:
 * its names also go into a static table shared by every instance, and ResetPanel on any root
 * dialog destroys that whole table. A dialog with a parent id keeps only its own table. refId
 * gives the id that groups a dialog with its parent.
 */
using UnityEngine;
using System;
using System.Collections;

public class BillingDialog
{
    /// <summary>
    /// The parameterless form gets a fresh GUID id and no parent, and leaves the name table unset.
    /// </summary>
    public BillingDialog()
    {
        id = Guid.NewGuid().ToString();
        mRefId = string.Empty;
    }

    public BillingDialog(string id, OperationMode mode, string parent, GameObject root)
    {
        this.id = id;
        mOpMode = mode;
        mRefId = parent;
        // Must follow the mRefId assignment, since mRefId decides whether names also go into the
        // shared table.
        AssignRoot2Fields(root);
    }

    /// <summary>
    /// Every UIGraphic and then every BoxCollider on root and its active descendants adds its
    /// GameObject under that object's name. A name seen twice throws, including one object that
    /// carries both a UIGraphic and a BoxCollider, or two UIGraphic components. Entries added
    /// before the throw stay in both tables.
    /// </summary>
    private void AssignRoot2Fields(GameObject root)
    {
        if (typedName == null) typedName = new Hashtable();
        else typedName.Clear();

        // Only a root dialog, one whose mRefId is null or empty, writes into the shared table; a
        // name already put there by another root dialog throws.
        bool addTypeTable = string.IsNullOrEmpty(mRefId);

        var graphicLis = root.GetComponentsInChildren<UIGraphic>();

        for (int index = 0; index < graphicLis.Length; ++index)
        {
            var graphic = graphicLis[index];

            if (!typedName.ContainsKey(graphic.name))
            {
                typedName.Add(graphic.name, graphic.gameObject);

                if (addTypeTable)
                {
                    if (!mTypedName.ContainsKey(graphic.name))
                    {
                        mTypedName.Add(graphic.name, graphic.gameObject);
                    }
                    else
                    {
                        throw new Exception("BillingDialog::Initialize: Name conflicted: " + graphic.name);
                    }
                }
            }
            else throw new Exception("BillingDialog::Initialize: Name conflicted: " + graphic.name);
        }

        var boxColliderLis = root.GetComponentsInChildren<BoxCollider>();

        for (int index = 0; index < boxColliderLis.Length; ++index)
        {
            var boxCollider = boxColliderLis[index];

            if (!typedName.ContainsKey(boxCollider.name))
            {
                typedName.Add(boxCollider.name, boxCollider.gameObject);

                if (addTypeTable)
                {
                    if (!mTypedName.ContainsKey(boxCollider.name))
                    {
                        mTypedName.Add(boxCollider.name, boxCollider.gameObject);
                    }
                    else
                    {
                        throw new Exception("BillingDialog::Initialize: Name conflicted: " + boxCollider.name);
                    }
                }
            }
            else throw new Exception("BillingDialog::Initialize: Name conflicted: " + boxCollider.name);
        }
    }

    /// <summary>
    /// Returns null for a name that is not in the table.
    /// </summary>
    public GameObject this[string name]
    {
        get
        {
            if (typedName.ContainsKey(name))
            {
                return (GameObject)typedName[name];
            }

            return null;
        }
    }

    /// <summary>
    /// A root dialog reports its own id, and any other dialog reports the parent id it was built
    /// with. After ResetPanel both fields are null, so the result is null.
    /// </summary>
    public string refId
    {
        get
        {
            if (string.IsNullOrEmpty(mRefId))
            {
                return id;
            }

            return mRefId;
        }
    }

    public OperationMode OpMode
    {
        get
        {
            return mOpMode;
        }

        set
        {
            mOpMode = value;
        }
    }

    /// <summary>
    /// A root dialog destroys every object in the shared table, including those of other root
    /// dialogs, and empties it; any other dialog destroys only its own objects. GameObject.Destroy
    /// takes effect after the current update loop. Because mRefId ends up null, a second call takes
    /// the root branch.
    /// </summary>
    public void ResetPanel()
    {
        if (String.IsNullOrEmpty(mRefId))
        {
            // 踢出当前窗口时准备干掉系统中的所有面板
            foreach (string key in mTypedName.Keys)
            {
                GameObject.Destroy((GameObject)mTypedName[key]);
            }

            mTypedName.Clear();
        }
        else
        {
            // 只有当前窗口落地时才需要释放相关资源
            foreach (string key in typedName.Keys)
            {
                GameObject.Destroy((GameObject)typedName[key]);
            }

            typedName.Clear();
        }

        id = null;
        mOpMode = OperationMode.NONE;
        mRefId = null;
    }

    /// <summary>
    /// Holds a new GUID, the id given by the caller, or null after ResetPanel.
    /// </summary>
    public string id { get; private set; }
    private string mRefId;
    private OperationMode mOpMode;

    // 挂载的UI资源名
    private Hashtable typedName;

    // 静态，表示所有BillingDialog共享，方便管理
    private static Hashtable mTypedName = new Hashtable();
}
