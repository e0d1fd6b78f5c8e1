/*
 * Downloads remote files with Unity's WWW inside coroutines and keeps local copies. Zipped bundles
 * are decompressed straight from the response bytes into files under AssetBundleSavePath. Textures
 * are passed to a caller-supplied callback and then written under the persistent data path. A JSON
 * version file can be parsed into versionInfo_out, textures can be loaded back from disk, and a
 * folder's contents can be deleted. The bundle coroutine shares mCurrentDownload and
 * isDownloading, so a second concurrent call replaces the reference to the first request.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class Manager_Download : MonoBehaviour {

    private string DownloadServer = "http://203.0.113.10";

    private string AssetBundleDownloadPath;

    private string AssetBundleSavePath;

    private float DownloadProgress;

    private string mVersionPath;

    private int mTotalDownloadCount = 1;

    public NetworkType networkType;

    /// <summary>
    /// Request in flight for DownloadAssetBundle; each call overwrites it.
    /// </summary>
    private WWW mCurrentDownload;

    private bool mCheckCompleted;
    private bool isAllDownloadCompleted;
    private int mCurrentDownloadIndex;
    /// <summary>
    /// True from the start of DownloadAssetBundle until its result, success or error, has been
    /// handled.
    /// </summary>
    private bool isDownloading;

    public List<string> mFileNeedUpdate = new List<string>();

    string downloadPath_Texture;
    string savePath_Texture;

    Dictionary<string, Texture2D> mTextureDict = new Dictionary<string, Texture2D>();

    VersionInfo versionInfo_in;
    VersionInfo versionInfo_out;

    public void CheckLocalABFiles()
    {
        // With no version file nothing is thrown and versionInfo_out keeps its previous value.
        if (File.Exists(mVersionPath))
        {
            StreamReader read = new StreamReader(mVersionPath, System.Text.Encoding.UTF8);
            string dataString = read.ReadToEnd();
            read.Close();
            read.Dispose();
            versionInfo_out = new VersionInfo();
            versionInfo_out = LitJson.JsonMapper.ToObject<VersionInfo>(dataString);
        }

    }

    /// <summary>
    /// Coroutine that must be run through StartCoroutine; the yield suspends it until the request
    /// finishes.
    /// </summary>
    private IEnumerator DownloadAssetBundle(string url, string fileName)
    {
        isDownloading = true;

        url = url.Trim();

        mCurrentDownload = new WWW(url);

        yield return mCurrentDownload;

        if (string.IsNullOrEmpty(mCurrentDownload.error))
        {
            Debug.Log(fileName + ".zip is download completed");
            // The zip bytes are unpacked into AssetBundleSavePath + fileName + ".rp", so fileName
            // "ui" produces a path ending in "ui.rp".
            ZIPHelper.DeCompress(mCurrentDownload.bytes, AssetBundleSavePath + fileName + ".rp");
            mCurrentDownload.Dispose();
            Debug.Log(fileName + ".zip is Decompress completed");
        }
        else
        {
            Debug.Log(url);
            Debug.LogError(mCurrentDownload.error);
        }
        // Reached on both the success and the error path, so the flag never stays set after a
        // finished request.
        isDownloading = false;
    }

    /// <summary>
    /// The caller's index is passed back with the texture so completions arriving in any order can
    /// be matched to their slots.
    /// </summary>
    IEnumerator TextureDownloading(string fileName, int index, DownloadComplete callback)
    {
        string url = downloadPath_Texture + fileName;
        WWW www = new WWW(url);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            // The callback fires before the bytes are saved, so it has already run if the write
            // below throws.
            callback(index, www.texture);

            // WriteAllBytes does not create directories, so the Texture folder must already exist.
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Texture/" + fileName, www.bytes);

            www.Dispose();
        }
        else
        {
            Debug.Log(url);
            Debug.Log(www.error);
        }
    }


    public Texture2D LoadLocalTextureByIO(string path)
    {
        // Reads the whole file into memory before decoding.
        FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
        file.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[file.Length];
        file.Read(bytes, 0, (int)file.Length);
        file.Close();
        file.Dispose();
        file = null;

        // LoadImage resizes the texture to the image's real dimensions, so 1024x1024 only serves
        // as an initial size.
        int width = 1024;
        int height = 1024;
        Texture2D texture = new Texture2D(width, height);

        texture.LoadImage(bytes);

        return texture;
    }
    /// <summary>
    /// 删除文件夹内的全部内容
    /// </summary>
    public static void DeleteFolder(string dir)
    {
        // Empties dir but leaves dir itself in place.
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            if (File.Exists(d))
            {
                FileInfo fi = new FileInfo(d);
                // Read-only flags are cleared first because File.Delete refuses read-only files.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                {
                    fi.Attributes = FileAttributes.Normal;
                }
                File.Delete(d);
            }
            else
            {
                DirectoryInfo d1 = new DirectoryInfo(d);
                // Non-empty subfolders are emptied recursively first, since the non-recursive
                // Directory.Delete only removes empty folders.
                if (d1.GetFileSystemInfos().Length != 0)
                {
                    DeleteFolder(d1.FullName);
                }
                Directory.Delete(d);
            }
        }
    }

}
