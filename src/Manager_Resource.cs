/*
 * Loads prefabs, text, sprites, textures and sounds either with Resources.Load or from asset
 * bundles, with useAssetBundle choosing the route in every loader. Typed bundle lookups go through
 * LoadInAssetBundle, which first checks the per-type preload cache mAssetHasLoad and then the
 * per-type bundle cache mAssetBundlesLoaded. LoadAllAssetBundleObject or LoadAllAssetBundle fills
 * the preload cache once per type and releases every opened bundle after each type. Hero, Monster
 * and Effect prefabs in bundle mode skip both caches and open their own .rp file on every call.
 * Local save data is read and written as UTF-8 files under Application.persistentDataPath, and
 * GetFileStringInPath lists entry names in a folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads assets from Resources or from asset bundles, depending on useAssetBundle.
/// </summary>
public class Manager_Resource 
{
    /// <summary>
    /// Per-type bundle cache; an entry can hold null, ReleaseAssetBundle removes one entry and
    /// ReleaseAllAssetBundle empties it.
    /// </summary>
    private Dictionary<AssetBundleType, AssetBundle> mAssetBundlesLoaded = new Dictionary<AssetBundleType, AssetBundle>();
    
    /// <summary>
    /// Cache of assets preloaded per bundle type; LoadInAssetBundle checks it before opening a
    /// bundle.
    /// </summary>
    Dictionary<AssetBundleType, Dictionary<string, Object>> mAssetHasLoad = new Dictionary<AssetBundleType, Dictionary<string, Object>>();
    
    /// <summary>
    /// Read by every loader below; while false, all loads use Resources and neither bundle cache is
    /// touched.
    /// </summary>
    public bool useAssetBundle;
    public bool hasLoadPoolObjects;
    //预加载资源
    bool mPreloadInAssetBundle;

    #region assetbundle
    /// <summary>
    /// 加载所有assetbundle中的资源
    /// </summary>
    public IEnumerator LoadAllAssetBundleObject()
    {
        // Relies on AssetBundleType values running 0..count-1, since ints are cast back to the
        // enum.
        int count = System.Enum.GetNames(typeof(AssetBundleType)).Length;
        // Each type value from 0 to count-1 is visited once; with 10 types the bar's last value
        // here is 9 / 10 * 0.4 = 0.36, so it never reaches 0.4 inside this loop.
        for (int i = 0; i < count; i++)
        {
            // This stage fills 0 to 40% of the start-panel progress bar; with 10 types, step 5
            // shows 0.2.
            Panel_Start.Progress = (float)i / count * 0.4f;

            AssetBundleType currentType = (AssetBundleType)i;
            switch (currentType)
            {
                // None and Scene have no preloadable contents, so they add no wait and no cache
                // entry.
                case AssetBundleType.None:
                    break;
                case AssetBundleType.Scene:
                    break;
                default:
                    LoadAllObjectInAssetBundle(currentType);
                    // The short wait after each preloaded type spreads the preload over several
                    // frames instead of blocking one.
                    yield return new WaitForSeconds(0.02f);
                    break;
            }
        }
    }
    /// <summary>
    /// 加载所有assetbundle
    /// </summary>
    public void LoadAllAssetBundle()
    {
        // Same walk as LoadAllAssetBundleObject but synchronous, with no progress updates and no
        // waits.
        int count = System.Enum.GetNames(typeof(AssetBundleType)).Length;
        for (int i = 0; i < count; i++)
        {
            AssetBundleType currentType = (AssetBundleType)i;
            switch (currentType)
            {
                case AssetBundleType.None:
                    break;
                case AssetBundleType.Scene:
                    break;
                default:
                    LoadAllObjectInAssetBundle(currentType);
                    break;
            }
        }
    }
    /// <summary>
    /// Only the Sound type yields objects; for the other listed types objs stays null, so nothing
    /// is cached, but the opened bundles are still released at the end.
    /// </summary>
    public void LoadAllObjectInAssetBundle(AssetBundleType type)
    {
        AssetBundle m_AssetBundle = LoadAssetBundle(type);
        if (m_AssetBundle == null)
        {
            // Returning here skips ReleaseAllAssetBundle, so bundles opened earlier stay in
            // mAssetBundlesLoaded.
            return;
        }
        Object[] objs = null;
        switch (type)
        {
            case AssetBundleType.Sound:
                objs = m_AssetBundle.LoadAllAssets(typeof(AudioClip));
                break;
            case AssetBundleType.Hero:
                break;
            case AssetBundleType.Monster:
                break;
            case AssetBundleType.Action:
                break;
            case AssetBundleType.Effect:
                break;
        }
        if (objs != null)
        {
            // Add throws if this type was already preloaded, so each type can be preloaded only
            // once.
            mAssetHasLoad.Add(type, new Dictionary<string, Object>());
            for (int i = 0; i < objs.Length; i++)
            {
                // Names are unique per type; a repeated name keeps the first asset and logs a
                // warning.
                if (mAssetHasLoad[type].ContainsKey(objs[i].name))
                {
                    Debug.LogWarning(System.Enum.GetName(typeof(AssetBundleType), type) + "-" + objs[i].name + "资源名重复");
                }
                else
                {
                    mAssetHasLoad[type].Add(objs[i].name, objs[i]);
                }
            }
        }
        // Every opened bundle is released after each type, so cached objects come only from
        // mAssetHasLoad afterwards.
        ReleaseAllAssetBundle();
    }

    /// <summary>
    /// When the type is not cached, null is stored under it, so later calls keep returning null
    /// until the type is released.
    /// </summary>
    private AssetBundle LoadAssetBundle(AssetBundleType type)
    {
        AssetBundle m_AssetBundle = null;
        if (mAssetBundlesLoaded.ContainsKey(type))
        {
            m_AssetBundle = mAssetBundlesLoaded[type];
        }
        else
        {
            if (m_AssetBundle == null)
            {
                // Logged only on the first miss for a type, because the null stored below is
                // returned silently afterwards.
                Debug.LogError("无法加载" + Game.Data.AssetBundleConfig[type.ToString()] + ".rp");
            }
            mAssetBundlesLoaded.Add(type, m_AssetBundle);
        }
        return m_AssetBundle;
    }

    /// <summary>
    /// Maps a resource type to its bundle type; any type without a case here, such as None, keeps
    /// None and releases nothing.
    /// </summary>
    public void ReleaseAssetBundle(ResourceType type)
    {
        AssetBundleType abType = AssetBundleType.None;
        switch (type)
        {
            case ResourceType.Scene:
                abType = AssetBundleType.Scene;
                break;
            case ResourceType.Sound:
                abType = AssetBundleType.Sound;
                break;
            case ResourceType.Hero:
                abType = AssetBundleType.Hero;
                break;
            case ResourceType.Monster:
                abType = AssetBundleType.Monster;
                break;
            case ResourceType.Effect:
                abType = AssetBundleType.Effect;
                break;
        }
        if (abType == AssetBundleType.None)
        {
            return;
        }
        ReleaseAssetBundle(abType);
    }
    /// <summary>
    /// Calling it for a type that is not cached does nothing, since Remove on a missing key only
    /// returns false.
    /// </summary>
    public void ReleaseAssetBundle(AssetBundleType type)
    {
        if (mAssetBundlesLoaded.ContainsKey(type))
        {
            // Unload(false) keeps assets already taken from the bundle alive; the Deep variant
            // destroys them too.
            if (mAssetBundlesLoaded[type] != null)
            {
                mAssetBundlesLoaded[type].Unload(false);
            }
        }
        mAssetBundlesLoaded.Remove(type);
    }
    /// <summary>
    /// Unload(true) also destroys assets already taken from the bundle, so objects still using them
    /// lose those assets.
    /// </summary>
    public void ReleaseAssetBundleDeep(AssetBundleType type)
    {
        if (mAssetBundlesLoaded.ContainsKey(type))
        {
            if (mAssetBundlesLoaded[type] != null)
            {
                mAssetBundlesLoaded[type].Unload(true);
            }
        }
        mAssetBundlesLoaded.Remove(type);
    }
    public void ReleaseAllAssetBundle()
    {
        // Entries may be null because LoadAssetBundle can cache null.
        foreach (AssetBundleType type in mAssetBundlesLoaded.Keys)
        {
            if (mAssetBundlesLoaded[type] != null)
            {
                mAssetBundlesLoaded[type].Unload(false);
            }
        }
        // Cleared after the loop, since changing the dictionary while enumerating its Keys would
        // throw.
        mAssetBundlesLoaded.Clear();
    }
    #endregion
    /// <summary>
    /// 加载界面对象
    /// </summary>
    public GameObject LoadUIObject(string pathName, string resourceName, ResourceType type)
    {
        // Always uses Resources and ignores type and useAssetBundle; each call instantiates a new
        // copy and returns null after a warning when the asset is missing.
        GameObject m_Object = null;
        Object m_Original = null;
        m_Original = Resources.Load(pathName + resourceName);
        if (m_Original != null)
        {
            m_Object = Object.Instantiate(m_Original) as GameObject;
        }
        else
        {
            Debug.LogWarning(pathName + "中不存在" + resourceName);
        }
        return m_Object;
    }

    /// <summary>
    /// 加载预置对象
    /// </summary>
    public GameObject LoadObject(string resourceName, ResourceType type)
    {
        return GetObject(resourceName, type);
    }

    /// <summary>
    /// 加载预置对象
    /// </summary>
    GameObject GetObject(string resourceName, ResourceType type)
    {
        // Returns a new instance each call, or null with a warning when nothing was found.
        GameObject m_Object = null;
        Object m_Original = null;
        string path="";
        if (useAssetBundle)
        {
            // Bundle mode keeps only the last path segment, so "Hero/Knight" is looked up as
            // "Knight".
            string[] sa = (resourceName.Split('/'));
            string name = sa [sa.Length-1];
            AssetBundleType abType = AssetBundleType.None;
            switch (type)
            {
                case ResourceType.Hero:
                    abType = AssetBundleType.Hero;
                    path = "Character/Hero/";
                    break;
                case ResourceType.Monster:
                    abType = AssetBundleType.Monster;
                    path = "Character/Monster/";
                    break;
                case ResourceType.Effect:
                    abType = AssetBundleType.Effect;
                    path = "Effect/";
                    break;
                case ResourceType.None:
                    // Loads by the bare name from Resources; if that fails, abType stays None and
                    // the bundle lookup below returns null.
                    m_Original = Resources.Load (name);
                    break;
            }
            // Hero, Monster and Effect set a path and load from a separate .rp file; other types
            // go through the typed bundle cache.
            if (path == "") {
                if (m_Original == null)
                {
                    // Types other than Hero, Monster, Effect and None leave abType at None, so
                    // this returns null.
                    m_Original = LoadInAssetBundle (abType, name, typeof (GameObject));
                }
            } else {
                m_Original = LoadInAssetBundle (path, name);
            }
         }
        else
        {
            switch (type)
            {
                case ResourceType.Hero:
                    path = "Character/Hero/";
                    break;
                case ResourceType.Monster:
                    path = "Character/Monster/";
                    break;
                case ResourceType.Effect:
                    path = "Effect/";
                    break;
            }
            // Resources mode keeps the full name under the type folder, so Hero with "Knight"
            // loads "Character/Hero/Knight".
            m_Original = Resources.Load(path + resourceName);
        }
        if (m_Original != null)
        {
            m_Object = Object.Instantiate(m_Original) as GameObject;
        }
        else
        {
            // In bundle mode for None, path is still empty, so the warning shows only the resource
            // name.
            Debug.LogWarning(path + "中不存在" + resourceName);
        }
        return m_Object;
    }
    /// <summary>
    /// 加载纯文本文件类型Config.文件
    /// </summary>
    public string LoadText(ResourceType type, string path, string dataName)
    {
        // Resources routes dereference asset without a check, so a missing text file throws
        // NullReferenceException there; the bundle route returns null instead.
        string text = null;
        TextAsset asset = null;
        if (useAssetBundle)
        {
            AssetBundleType abType = AssetBundleType.None;
            if (type == ResourceType.None)
            { 
                // ResourceType.None always reads from the Data folder in Resources, even in bundle
                // mode.
                asset = Resources.Load("Data/" + path + dataName) as TextAsset;
                text = asset.text;
                return text;
            }
         
            // The folder name with slashes removed must equal an AssetBundleType name, for example
            // "Config/" becomes Config; otherwise Enum.Parse throws.
            string pathName = path.Replace("/", "");
            // The parse is case-sensitive, because ignoreCase is false.
            abType = (AssetBundleType)System.Enum.Parse(typeof(AssetBundleType), pathName, false);
            asset = LoadInAssetBundle(abType, dataName, typeof(TextAsset)) as TextAsset;
            if (asset == null)
            {
                return null;
            }
            text = asset.text;
        }
        else
        {
            asset = Resources.Load("Data/" + path + dataName) as TextAsset;
            text = asset.text;
            return text;
        }
        return text;
    }

    /// <summary>
    /// 加载png类型图片
    /// </summary>
    public Sprite LoadSprite(SpriteType type, string spriteName, Image source)
    {
        // Enables or disables source to match the result, so a missing sprite also hides the
        // Image.
        Sprite m_Sprite = null;
        string path = "Sprite/";
        if (type == SpriteType.Text)
        {
            // Text sprites come from a per-language folder, for example "Sprite/Text_" plus
            // languageEnd; bundle mode ignores the folder and uses spriteName alone.
            path = path + type + "_" + Game.Language.languageEnd;
        }
        else
        {
            // Non-text sprites come from "Sprite/" plus the type name, then "/" plus spriteName.
            path = path + type;
        }
        path = path + "/" + spriteName;
        if (useAssetBundle)
        {
            // Every sprite type shares the single Sprite bundle, so sprite names must be unique
            // across types there.
            m_Sprite = LoadInAssetBundle(AssetBundleType.Sprite, spriteName, typeof(Sprite)) as Sprite;
        }
        else
        {
            m_Sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
        }
        // Hides the Image when no sprite was found.
        if (source != null)
        {
            source.enabled = m_Sprite != null;
        }
        return m_Sprite;
    }

    /// <summary>
    /// 加载png类型Texture2D to Texture or image
    /// </summary>
    public Texture2D LoadTexture(ResourceType type, string path)
    {
        // The last path segment is the asset name in bundle mode and appears in the log message
        // either way.
        Texture2D m_Texture = null;
        Object m_Object = null;
        string[] sa = (path.Split('/'));
        string name = sa [sa.Length - 1];
        if (useAssetBundle)
        {
            AssetBundleType abType = AssetBundleType.None;
            if (type == ResourceType.Texture)
            {
                // Only Texture maps to a bundle; any other type keeps None and LoadInAssetBundle
                // returns null. The new path value is used only in the log message.
                path = "AssetBundle.UI";
                abType = AssetBundleType.Texture;
            }
            m_Object = LoadInAssetBundle(abType, name, typeof(Texture2D));
        }
        else
        {
            // Resources mode uses the full path as given, not only the name.
            m_Object = Resources.Load(path, typeof(Texture2D));
        }
        if (m_Object != null)
        {
            m_Texture = m_Object as Texture2D;
        }
        else
        {
            Debug.Log(path + "中不存在" + name);
        }
        return m_Texture;
    }

    /// <summary>
    /// Unlike LoadSounds, a single load leaves the sound bundle cached.
    /// </summary>
    public AudioClip LoadSound(string resourceName)
    {
        return GetSound(resourceName);
    }
    public Dictionary<string, AudioClip> LoadSounds(List<string> resourceNames)
    {
        // A new dictionary each call; a value is null when its clip could not be found.
        Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        for (int i = 0; i < resourceNames.Count; i++)
        {
            // Repeated names are loaded once. In bundle mode the sound bundle is released after
            // the batch.
            if (!clips.ContainsKey(resourceNames[i]))
            {
                clips.Add(resourceNames[i], GetSound(resourceNames[i]));
            }
        }
        if (useAssetBundle)
        {
            ReleaseAssetBundle(ResourceType.Sound);
        }
        return clips;
    }
    /// <summary>
    /// 加载wav类型音效
    /// </summary>
    AudioClip GetSound(string resourceName)
    {
        Object m_Object =null;
        string path = "";
        if (useAssetBundle)
        {
            // Drops the extension, so "hit.wav" becomes "hit".
            resourceName = resourceName.Split('.')[0];
            // path is used only in the error message; in Resources mode it stays empty.
            path = "AssetBundle.Sound";
            m_Object = LoadInAssetBundle(AssetBundleType.Sound, resourceName, typeof(AudioClip));
        }
        else
        {
            resourceName = resourceName.Split('.')[0];
            // Sounds are read from the Sound folder in Resources by the name without extension.
            m_Object = Resources.Load("Sound/" + resourceName);
        }
        if (m_Object == null)
        {
            Debug.LogError(path + "中不存在" + resourceName);
            return null;
        }
        // Returns a copy of the clip, not the loaded asset itself.
        return Object.Instantiate(m_Object) as AudioClip;
    }

    /// <summary>
    /// A preload-cache hit is returned by name alone, without checking that it matches type2.
    /// </summary>
    Object LoadInAssetBundle(AssetBundleType type, string assetName, System.Type type2)
    {
        if (type == AssetBundleType.None || type == AssetBundleType.Scene)
        {
            return null;
        }
        if (mAssetHasLoad.ContainsKey(type) && mAssetHasLoad[type].ContainsKey(assetName))
        {
            return mAssetHasLoad[type][assetName];
        }
        AssetBundle m_AssetBundle = LoadAssetBundle(type);
        if (m_AssetBundle == null)
        {
            return null;
        }
        return m_AssetBundle.LoadAsset(assetName, type2);
    }
    /// <summary>
    /// No cache is used: each call opens the file under streamingAssetsPath/Res/PC, takes the named
    /// prefab and unloads the bundle.
    /// </summary>
    Object LoadInAssetBundle(string path, string assetName)
    {
        AssetBundle m_AssetBundle = null;


        // Opens and unloads the bundle on every call; Unload(false) keeps the returned prefab
        // usable.
        m_AssetBundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/Res/PC/" + path + ".rp");



        GameObject temp = m_AssetBundle.LoadAsset(assetName) as GameObject;


        m_AssetBundle.Unload(false);
        return temp;
    }


    /// <summary>
    /// Returns true whenever the file exists, even if reading failed; in that case data is empty.
    /// </summary>
    public bool LoadLocalData(string dataName, out string data)
    {
        // The file is looked up directly under Application.persistentDataPath by dataName.
        string path = "";
            path = Application.persistentDataPath + "/" + dataName;
        if (File.Exists(path))
        {
            try
            {
                StreamReader read = new StreamReader(path, System.Text.Encoding.UTF8);
                data = read.ReadToEnd();
                read.Close();
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
                data = "";
            }
            // A false return means the file does not exist; a read error still returns true with
            // empty data.
            return true;
        }
        else
        {
            Debug.Log("LoadLocalData: " + dataName + " , path: " + path);
            data = "";
            return false;
        }
    }

    public void SaveLocalData(string dataName, string data)
    {
        string path = "";
            // Writes to the same location that LoadLocalData reads, so the two calls pair by
            // dataName.
            path = Application.persistentDataPath + "/" + dataName;
        try
        {
            // Overwrites the file in UTF-8; errors are only logged.
            StreamWriter write = new StreamWriter(path, false, System.Text.Encoding.UTF8);
            write.Write(data);
            write.Close();
        }
        catch (System.Exception ex)
        {
            // A missing folder or locked file surfaces only here as a logged exception; the caller
            // gets no signal.
            Debug.Log(ex);
        }
    }
    /// <summary>
    /// 获取路径下指定文件名
    /// </summary>
    public static List<string> GetFileStringInPath(string path, string appointExtensionName, string exceptExtensionName)
    {
        // Filters use substring matching, so an extension such as ".png" also matches names that
        // merely contain it; ".meta" entries are always skipped.
        List<string> fileNameList = new List<string>();
        try
        {
            // Subfolders are returned too, so a folder name that passes the filters is listed
            // alongside files.
            foreach (string file in Directory.GetFileSystemEntries(path))
            {
                string fileNamePath = file;

                if (!fileNamePath.Contains(".meta"))
                {
                    if (string.IsNullOrEmpty(appointExtensionName) || fileNamePath.Contains(appointExtensionName))
                    {
                        if (string.IsNullOrEmpty(exceptExtensionName) || !fileNamePath.Contains(exceptExtensionName))
                        {
                            // Backslashes are normalised so Windows and Unix paths split the same
                            // way.
                            fileNamePath = fileNamePath.Replace("\\", "/");
                            string[] s = fileNamePath.Split(new char[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);
                            // Entries with fewer than two non-empty segments are only logged and
                            // left out.
                            if (s.Length < 2)
                            {
                                Debug.Log("split  " + s[0]);
                                Debug.Log(fileNamePath + "-" + path);
                            }
                            else
                            {
                                // Only the final segment is kept, so "C:\Data\a.png" yields
                                // "a.png".
                                string s2 = s[s.Length - 1];
                                fileNameList.Add(s2);
                            }

                        }
                    }

                }

            }
        }
        catch (DirectoryNotFoundException)
        {
            // A missing folder is logged and an empty list is returned instead of throwing.
            Debug.LogError(path + " dose not exist.");
        }
        return fileNameList;
    }
}

/// <summary>
/// Fixed folder locations; the entries built from Application.dataPath are absolute paths computed
/// once when the class is first used, while the others are relative to the project folder.
/// </summary>
public class ResourcePath
{
    public static string Sprite = "Assets/Art/Sprite/";
    public static string ShortResource = "Assets/Resources/";
    public static string Download = "Assets/DownloadCache/";
    public static string StandardResource = Application.dataPath + "/Standard/Resources/";
    public static string Resource = Application.dataPath + "/Resources/";
    public static string Data = Application.dataPath + "/Resources/Data/";
    public static string Sound = Application.dataPath + "/Resources/Sound/";
    public static string Effect = Application.dataPath + "/Resources/Effect/";
    public static string UI = Application.dataPath + "/Resources/UI/";
    public static string Action = Application.dataPath + "/Resources/Weapon/";
}
