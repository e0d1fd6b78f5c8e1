/*
 * Answers account requests inside the game process instead of over a network. UserCmdHandler
 * decodes a request by its sub ID and calls the matching Request_ method. Response wraps the
 * encoded reply in a NetResponse and feeds the bytes straight into Main.Instance.network.Receive.
 * Account data lives as JSON text files under Resources/Data/ServersData/<ServersName>: Register
 * writes a new file, Login reads it through Resources.Load, and Logout writes the pooled UserData
 * back. UserPool is keyed by device ID; CreateRole and GameEnter fill it and most later handlers
 * read it.
 */
using UnityEngine;
using LitJson;
using System.IO;
using System.Collections.Generic;

public partial class ServerLogic : MonoBehaviour
{
    
    /// <summary>
    /// Live user state per device ID. Entries are added with Dictionary.Add, so a second entry for
    /// the same device throws. Handlers read it with UserPool[deviceID], which throws
    /// KeyNotFoundException for a device that has no entry yet.
    /// </summary>
    public Dictionary<string, UserData> UserPool = new Dictionary<string, UserData>();
    /// <summary>
    /// Copies the request's command IDs and msgID into the reply packet along with the result code.
    /// The uint casts turn a negative int into a large unsigned value; for example, -1 becomes
    /// 4294967295.
    /// </summary>
    public void Response(string deviceID, int mainCmdID, int subCmdID, int msgID, int errorCode, byte[] data)
    {
        byte[] bytes = PackageBuilder.Encode(new NetResponse
            {
                mainCmdID = (uint)mainCmdID,
                subCmdID = subCmdID,
                msgID = (uint)msgID,
                errorCode = (uint)errorCode,
                data = data
            });

        Main.Instance.network.Receive(bytes);
    }
    public void UserCmdHandler(string deviceID, int mainID, int subID, int msgID, byte[] data)
    {
        byte[] resData = null;
        int errorCode = 0;
        UserSubID subCmdID = (UserSubID)subID;
        switch (subCmdID)
        {
            case UserSubID.Register:
                {
                    Request_Register quest = PackageBuilder.Decode<Request_Register>(data);
                    Request_Register(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UserSubID.Login:
                {
                    Request_Login quest = PackageBuilder.Decode<Request_Login>(data);
                    Request_Login(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UserSubID.Logout:
                {
                    Request_Logout quest = PackageBuilder.Decode<Request_Logout>(data);
                    Request_Logout(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UserSubID.ServerList:
                {
                    Request_ServerList quest = PackageBuilder.Decode<Request_ServerList>(data);
                    Request_ServerList(deviceID, quest, out errorCode, out resData);
                    break;
                }
            case UserSubID.SystemNotice:
                {
                    Request_SystemNotice quest = PackageBuilder.Decode<Request_SystemNotice>(data);
                    Request_SystemNotice(deviceID, quest, out errorCode, out resData);
                    break;
                }

        }
        // resData stays null when no case matched, so an unknown sub ID gets no reply at all.
        if (resData != null)
            Response(deviceID, mainID, subID, msgID, errorCode, resData);
    }
    /// <summary>
    /// Checks an account against its saved file, named after the account itself. Resources.Load
    /// takes a path relative to a Resources folder with no extension, so this reads the same file
    /// that Register writes as Assets/Resources/.../&lt;account&gt;.txt. The account is echoed as
    /// SDKToken, and ServerRole later uses that token to find the file again.
    /// </summary>
    public void Request_Login(string deviceID, Request_Login request, out int errorCode, out byte[] finalData)
    {

        Response_Login response = new Response_Login();
        errorCode = 0;
        response.account = request.account;
        response.password = request.password;
        response.SDKToken = request.account;
        string filePath = "Data/ServersData/" + Main.Instance.ServersName + "/" + request.account;
        TextAsset userDataTa = Resources.Load(filePath) as TextAsset;
        Debug.Log((userDataTa == null).ToString() + "  " + filePath);
        // No file gives 2, a stored password that differs gives 6, and a matching or empty stored
        // password leaves 0.
        if (userDataTa != null)
        {
            UserData user = JsonMapper.ToObject<UserData>(userDataTa.text);
            if (!string.IsNullOrEmpty(user.Password))
            {
                if (user.Password != request.password)
                    errorCode = 6;
            }
            else
            {
                // The parsed user is local to this method, so this assignment reaches neither the
                // file nor UserPool.
                user.Password = request.password;
            }
        }
        else
        {
            errorCode= 2;
        }

        finalData = PackageBuilder.Encode<Response_Login>(response);
    }
    /// <summary>
    /// Saves the device's pooled UserData to its account file. DictionaryToList runs before
    /// JsonMapper.ToJson here, while GameEnter calls ListToDictionary right after
    /// JsonMapper.ToObject, so the two calls pair up around this save and that load. A device with
    /// no pool entry gets 0 and nothing is written.
    /// </summary>
    public void Request_Logout(string deviceID, Request_Logout request, out int errorCode, out byte[] finalData)
    {

        Response_Logout response = new Response_Logout();
        response.account = request.account;
        errorCode = 0;


        if (UserPool.ContainsKey(deviceID))
        {
            UserData user = UserPool[deviceID];
            user.DictionaryToList();
            string jsonstr = JsonMapper.ToJson(user);
            string folder = "Assets/Resources/Data/ServersData/" + Main.Instance.ServersName;
            string filePath = folder + "/" + user.account + ".txt";
            Debug.Log("账号登出:" + filePath);
            // An account whose path resolves outside the server folder, such as "../x", gets 6
            // before any file is touched.
            if (!IsInsideFolder(folder, filePath))
            {
                errorCode = 6;
            }
            else
            {
                // Both branches replace earlier contents: File.CreateText truncates an existing
                // file, and the StreamWriter(string) constructor overwrites rather than appends.
                StreamWriter sw;
                if (!File.Exists(filePath))
                {
                    sw = File.CreateText(filePath);

                }
                else
                {
                    sw = new StreamWriter(filePath);
                }
                sw.Write(jsonstr);
                sw.Close();
                sw.Dispose();
            }
        }



        finalData = PackageBuilder.Encode<Response_Logout>(response);
    }

    /// <summary>
    /// Creates the account file holding only the account and password. Code 6 covers both a path
    /// outside the server folder and an account whose file already exists, so an existing account
    /// is refused rather than overwritten. The reply echoes the account as SDKToken, as Login does.
    /// </summary>
    public void Request_Register(string deviceID, Request_Register request, out int errorCode, out byte[] finalData)
    {
        Response_Register response = new Response_Register();
        errorCode = 0;
        response.password = request.password;
        response.account = request.account;
        response.SDKToken = request.account;
       
        UserData user = new UserData();
        user.account = request.account;
        user.Password = request.password;
        string jsonstr = JsonMapper.ToJson(user);
        string folder = "Assets/Resources/Data/ServersData/" + Main.Instance.ServersName;
        string filePath = folder + "/" + user.account + ".txt";
        Debug.Log("账号注册:" + filePath);
        if (!IsInsideFolder(folder, filePath))
        {
            errorCode = 6;
        }
        else if (File.Exists(filePath))
        {
            errorCode = 6;
        }
        else
        {
            StreamWriter sw;
            if (!File.Exists(filePath))
            {
                sw = File.CreateText(filePath);

            }
            else
            {
                sw = new StreamWriter(filePath);
            }
            sw.Write(jsonstr);
            sw.Close();
            sw.Dispose();
        }
        finalData = PackageBuilder.Encode<Response_Register>(response);
    }

    /// <summary>
    /// Resolves both paths to absolute form against the current directory and compares prefixes
    /// ordinally, that is, case-sensitively. The separator appended to the folder keeps sibling
    /// folders out: with folder .../S1, a file at .../S10/a.txt fails because .../S10/ does not
    /// start with .../S1/.
    /// </summary>
    private static bool IsInsideFolder(string folder, string filePath)
    {
        string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(filePath);
        return full.StartsWith(baseFull, System.StringComparison.Ordinal);
    }
    /// <summary>
    /// A fixed list with one server, ID 1 and state 1, whatever the request holds.
    /// </summary>
    public void Request_ServerList(string deviceID, Request_ServerList request, out int errorCode, out byte[] finalData)
    {
        Response_ServerList response = new Response_ServerList();
        errorCode = 0;
        response.serverDatas = new List<ServerData>();
        ServerData serverData = new ServerData();
        serverData.serverID = 1;
        serverData.serverState = 1;
        response.serverDatas.Add(serverData);
        finalData = PackageBuilder.Encode<Response_ServerList>(response);
    }

    /// <summary>
    /// One fixed notice; no request field is read.
    /// </summary>
    public void Request_SystemNotice(string deviceID, Request_SystemNotice request, out int errorCode, out byte[] finalData)
    {
        Response_SystemNotice response = new Response_SystemNotice();
        errorCode = 0;
        response.noticeDatas = new List<NoticeData>();
        NoticeData data = new NoticeData();
        data.title = "System Notice";
        data.text = "系统公告： OOOOOOOOOOO";
        response.noticeDatas.Add(data);
        finalData = PackageBuilder.Encode<Response_SystemNotice>(response);
    }
}
