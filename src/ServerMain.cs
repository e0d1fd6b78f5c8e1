/*
 * Unity component that starts a Server, appends connection events to msg, and routes each decoded
 * request to serverLogic by its main command. Init sets the connect and message callbacks before
 * starting the server. OnApplicationQuit logs out, saves settings and then closes it.
 */
using System.Net.Sockets;
using ProtoBuf;
using System.Timers;
using UnityEngine;

public class ServerMain : MonoBehaviour
{

    #region 华裔

    /// <summary>
    /// Holds the Server object, not this component, and stays null until Init has run.
    /// </summary>
    public static Server Instance;
    

    Server server;
    /// <summary>
    /// Accumulates status lines, each ending in a newline.
    /// </summary>
    public string msg;

    public void Init()
    {
        server = new Server();
        server.ConnectCB = NewConnect;
        server.MessageCB = NewMessage;
        server.Init();
        Debug.Log("服务器已启动");
        Instance = server;
        msg += "服务器已启动\n";
    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region TCP响应

    public void NewConnect()
    {

        msg += "有客户端连接\n";
    }

    /// <summary>
    /// Decodes the envelope, then forwards request.data to the handler for its main category.
    /// System, Sociality and unknown categories are dropped. All traffic is attributed to the local
    /// device ID.
    /// </summary>
    public void NewMessage(byte[] data)
    {
        NetRequest request = PackageBuilder.Decode<NetRequest>(data);
        // Logs each payload byte as a separate entry before dispatch.
        for (int i = 0; i < request.data.Length; i++)
        {
            Debug.Log(request.data[i] + "\n");
        }
        Debug.Log((int)(request.mainCmdID) + "   " + request.subCmdID);
        string deviceID = Main.Instance.deviceID;
        switch ((MainID)(int)request.mainCmdID)
        {
            case MainID.System:
                break;
            case MainID.UI:
                // The UI, User and Game handlers take the same arguments: device ID, main command
                // and message ID as int, sub command, and the undecoded payload.
                Main.Instance.serverLogic.UICmdHandler(deviceID, (int)(request.mainCmdID), request.subCmdID, (int)(request.msgID), request.data);
                break;
            #region 用户
            case MainID.User:
                Main.Instance.serverLogic.UserCmdHandler(deviceID, (int)(request.mainCmdID), request.subCmdID, (int)(request.msgID), request.data);
                break;
            case MainID.Sociality:
                break;
            #endregion

            #region 游戏
            case MainID.Game:
                Main.Instance.serverLogic.GameCmdHandler(deviceID, (int)(request.mainCmdID), request.subCmdID, (int)(request.msgID), request.data);
                break;
                #endregion
        }
    }

    /// <summary>
    /// Unity calls this when the application exits; the server is closed only after the logout
    /// request and the settings save.
    /// </summary>
    public void OnApplicationQuit()
    {
        UILogic.Instance.Request_Logout(Game.Setting.account);
        Game.Data.SaveGameSetting();
        server.Close();
    }
    #endregion
}
