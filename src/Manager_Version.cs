/*
 * Holds version state and checks downloaded resource files against their recorded MD5 hashes. A
 * stored version code gates two yes/no checks. GetLocalResourceVersion reads the local Version.cf
 * JSON and hashes each listed .rp file in the Res folder under persistentDataPath. It returns only
 * the resources whose file exists, with MD5 set to the file's actual hash. Two static helpers
 * compute lowercase hexadecimal MD5 strings, either for one path or for a list of paths keyed by
 * file name.
 */
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.IO;
using LitJson;

public class Manager_Version
{
    private const string iOSUpdateAddress = "";

    private const string AndroidUpdateAddress = "";

    private int mVersionCode;

    private string ResourceSavePath = Application.persistentDataPath + "/Res/";
    private string ResourceVersionConfigPath = Application.persistentDataPath + "/Res/" + "Version.cf";

    /// <summary>
    /// One flag per name in the FunctionAvailable enum; all start false.
    /// </summary>
    private bool[] mFunctionEnable = new bool[Enum.GetNames(typeof(FunctionAvailable)).Length];

    public VersionInfo serversVersion;
    public VersionInfo clientVersion;

    public void SetVersionCode(int code)
    {
        mVersionCode = code;
    }

    public bool VersionAvailable()
    {
        // Any code of zero or more counts as available; only negative codes fail.
        if (mVersionCode < 0)
        {
            return false;
        }
        return true;
    }

    public bool OtherPayAvailable()
    {
        // True only for codes below 1, such as 0 or -1; a code of 1 or more returns false.
        if (mVersionCode < 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获得指定文件的MD5哈希値
    /// </summary>
    /// <param name="filePath">指定文件的路径及文件名</param>
    /// <returns>MD5哈希値</returns>
    public static string GetMD5Hash(string filePath)
    {
        try
        {
            // A missing file gives an empty string instead of an exception, and
            // GetLocalResourceVersion uses that to skip the resource.
            if (!File.Exists(filePath))
                return "";

            FileStream file = new FileStream(filePath, FileMode.Open);
            //MD5加密算法
            MD5 md5 = new MD5CryptoServiceProvider();
            //计算文件的MD5哈希値
            byte[] retVal = md5.ComputeHash(file);
            file.Close();
            //定义字符串构建器，存储MD5哈希値
            StringBuilder sb = new StringBuilder();
            //遍历哈希値中的字节
            for (int i = 0; i < retVal.Length; i++)
            {
                //对所有字节进行16进制转换(注意"x2"这一步格式，能有效输出全位数的md5)
                sb.Append(retVal[i].ToString("x2"));
            }
            //返回转换后的字符串（即文件的MD5哈希値）
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Any open or hashing failure is rethrown as a plain Exception that carries the
            // original message, so callers see Exception rather than the IO exception type.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    /// <summary>
    /// 获得指定文件的MD5哈希値
    /// </summary>
    /// <param name="filePaths">指定文件的路径及文件名</param>
    /// <returns>文件名与MD5哈希値</returns>
    public static Dictionary<string,string> GetMD5Hash(List<string> filePaths)
    {
        try
        {
            Dictionary<string, string> md5Hashs = new Dictionary<string, string>();
            for (int i = 0; i < filePaths.Count; i++)
            {
                string[] splitString = filePaths[i].Split('/');
                // The key is the last path segment up to its first dot: "Res/ui.main.rp" becomes
                // "ui". Two paths with the same key make Add throw, and that exception comes out
                // through the catch below.
                string fileName = splitString[splitString.Length - 1].Split('.')[0];
                // Unlike the single-path overload, a missing file is not skipped here; it ends in
                // the exception below.
                FileStream file = new FileStream(filePaths[i], FileMode.Open);
                //MD5加密算法
                MD5 md5 = new MD5CryptoServiceProvider();
                //计算文件的MD5哈希値
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                //定义字符串构建器，存储MD5哈希値
                StringBuilder sb = new StringBuilder();
                //遍历哈希値中的字节
                for (int j = 0; j < retVal.Length; j++)
                {
                    //对所有字节进行16进制转换(注意"x2"这一步格式，能有效输出全位数的md5)
                    sb.Append(retVal[j].ToString("x2"));
                }
                //存入转换后的字符串（即文件的MD5哈希値）
                md5Hashs.Add(fileName, sb.ToString());
            }

            return md5Hashs;
        }
        catch (Exception ex)
        {
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    public Dictionary<string,ResourceInfo> GetLocalResourceVersion()
    {
        Dictionary<string, ResourceInfo> resources = new Dictionary<string, ResourceInfo>();
        // Version.cf must exist and hold JSON that LitJson can map onto VersionInfo's version and
        // resources fields.
        string info = new StreamReader(ResourceVersionConfigPath).ReadToEnd();
        VersionInfo localVersion = JsonMapper.ToObject<VersionInfo>(info);
        for (int i = 0; i < localVersion.resources.Count; i++)
        {
            string md5 = GetMD5Hash(ResourceSavePath + localVersion.resources[i].name + ".rp");
            if (!string.IsNullOrEmpty(md5))
            {
                if (localVersion.resources[i].MD5 != md5)
                {
                    // The recorded MD5 is replaced with the file's real hash, so callers get the
                    // state on disk rather than the state recorded in the config.
                    localVersion.resources[i].MD5 = md5;
                }
                // Two entries with the same name make Add throw.
                resources.Add(localVersion.resources[i].name, localVersion.resources[i]);
            }
        }
        return resources;
    }
}

public class VersionInfo
{
    public int version;

    public List<ResourceInfo> resources = new List<ResourceInfo>();
}

public class ResourceInfo
{
    public string name;
    public int version;
    public string MD5;
    public int size;
}
