using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource loader used by UIService: asset bundles opened by URL and assets loaded from
/// Resources.
/// </summary>
public class ResMgr
{
    private static ResMgr mInstance;

    /// <summary>已打开的资源包（按地址）</summary>
    private Dictionary<string, AssetBundle> mBundles = new Dictionary<string, AssetBundle>();

    public static ResMgr Instance()
    {
        if (mInstance == null)
        {
            mInstance = new ResMgr();
        }
        return mInstance;
    }

    /// <summary>
    /// Opens the bundle at url (file:/// or a plain path) once and keeps it. Bundles open at once
    /// here, so both flags are taken as given.
    /// </summary>
    public void LoadDepend(string url, bool sync, bool keep)
    {
        if (mBundles.ContainsKey(url))
        {
            return;
        }

        string path = url.StartsWith("file:///") ? url.Substring("file:///".Length) : url;
        mBundles.Add(url, AssetBundle.LoadFromFile(path));
    }

    /// <summary>
    /// Loads the asset at path from Resources; null when it is missing. tag names the group the
    /// caller loads it for.
    /// </summary>
    public Object Load(string path, System.Type type, string tag)
    {
        return Resources.Load(path, type);
    }
}
