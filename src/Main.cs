/*
 * Bootstraps the game client as a persistent Unity object that creates and initializes the logic,
 * UI, network and local server subsystems, connects to the configured server, and then advances
 * the network and main logic every frame. Platform subclasses forward SDK login, payment,
 * clipboard and album requests to native code: Java classes on Android and functions linked into
 * the app on iOS. A CSV reader turns text into a list of dictionaries keyed by the second line's
 * headers, with values typed as int, float or string. A small component averages frame rate over
 * fixed intervals and draws it in a color chosen by thresholds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using UnityEngine;

public class Main : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; other code reaches the running component through this static.
    /// </summary>
    public static Main Instance;
    [HideInInspector]
    public int index;

    [Header("服务器设置")]
    public bool localServer = true;
    [Header("开启充值")]
    public bool openCharge = true;
    public string serverIP = "Localhost";
    public int serverPort = 10001;
    [HideInInspector]
    public string ServersName = "ZENVILOR";
    public string AcountName = "SelvoTo";

    [Header("功能设置")]
    public bool useAssetBundle;
    public bool cancelGuide;

    public string version = "1.0.0";

    public Network network;
    public bool disconnect = false;

    MainLogic mainLogic;
    GameLogic gamelogic;
    UILogic uiLogic;
    public ServerMain serverMain;
    public ServerLogic serverLogic;
    public Client client;
    public string deviceID;
    public string SceneName;
    public LanguageType language = LanguageType.SimplifiedChinese;
    public int GameSpeed;
    public Manager_SDK SDK;

    public static Manager_Version Version;
    public static Manager_Download Download;
    public static Manager_Activity Activity;

    private void Awake()
    {
        // Assigned first, so Instance is already set when the subsystems below are initialized.
        Instance = this;
        Game.Init();

        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Keeps this object, and the subsystems it holds, alive across the scene loads done by
        // LoadScene.
        DontDestroyOnLoad(gameObject);

        deviceID = SystemInfo.deviceUniqueIdentifier;

        GameSpeed = 1;

        SceneName = "Login";

        SDK.Init();

        Activity = gameObject.AddComponent<Manager_Activity>();

        Version = new Manager_Version();

        mainLogic = new MainLogic();
        mainLogic.Init();

        gamelogic = new GameLogic();
        gamelogic.Init();
        uiLogic = new UILogic();
        uiLogic.Init();

        network = new Network();
        network.Init();

        // Incoming messages are routed to mainLogic; this is assigned before ConnectServer below.
        network.messageHandleFunction = mainLogic.MessageHandle;

        // Clears any inspector value, so the account name starts empty on each launch.
        AcountName = "";
        serverMain.Init();
        // ServerLogic is attached to serverMain's own object, after serverMain.Init has run.
        serverLogic = serverMain.gameObject.AddComponent<ServerLogic>();

        network.ConnectServer(serverIP.ToString(), serverPort.ToString());

        // now is the current time as an integer from Tools; the calls below compute next reset
        // times for five sample configs and do not use the results.
        int now = Tools.GetIntTime(Tools.Now());

        Tools.NextResetTime(new EventTimeConfig { type = 1, parameter1 = 18, parameter2 = 1, describe = "FixedTime" }, now);
        Tools.NextResetTime(new EventTimeConfig { type = 7, intList = new List<int> { 9,12,15,18}, describe = "DayFixedTime" }, now);
        Tools.NextResetTime(new EventTimeConfig { type = 3, parameter1 = 12, parameter2 = 2, describe = "DayIntervalTime" }, now);
        Tools.NextResetTime(new EventTimeConfig { type = 2, parameter1 = 6000, describe = "IntervalTime" }, now);
        Tools.NextResetTime(new EventTimeConfig { type = 5,parameter1 =1,parameter2 = 2,describe = "Weekly"}, now);

    }

    private void Update()
    {
        // Network is updated before main logic each frame, both with the same frame delta.
        network.OnFrameUpdate(Time.deltaTime);
        mainLogic.OnFrameUpdate(Time.deltaTime);
    }

    public void ExitGame()
    {
        Game.Data.SaveGameSetting();
        UILogic.Instance.Request_Logout(AcountName);
        LoadScene("Restart");
    }

    public void LoadScene(string sceneName)
    {
        // Every scene change resets game speed to 1.
        GameSpeed = 1;
        SceneName = sceneName;
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
    }

}

/// <summary>
/// Android bridge to Java through UnityPlayer's current activity and an AndroidCall class; Init
/// must run first, because the other methods use the fields it sets.
/// </summary>
public class Android : Platform
{

    private AndroidJavaClass mUnityPlayer;

    private AndroidJavaObject mCurrentActivity;

    private AndroidJavaClass mAndroidCall;

    public override void Init()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mCurrentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Hands Manager_SDK.WxAppID and WxPartnerID to the activity's initWXApi method.
        mCurrentActivity.Call("initWXApi", Manager_SDK.WxAppID, Manager_SDK.WxPartnerID);
        mAndroidCall = new AndroidJavaClass("com.unity3d.player.AndroidCall");
    }

    public override void RequestLogin(int sdkType)
    {
        mAndroidCall.CallStatic("login", sdkType);
    }

    public override void RequestOrder(int payType, string orderData)
    {
        UnityEngine.Debug.Log("RequestOrder: " + (SDKPayType)payType + "  order: " + orderData);
        mCurrentActivity.Call("order", payType, orderData);
    }

    public override void CopyToClipboard(string content)
    {
        mAndroidCall.CallStatic("copy", content);
    }

    public override void SaveToAlbum(byte[] data,string name)
    {
        string path = "/mnt/sdcard/DCIM/Camera/" + name;
        // An existing file of that name is kept; nothing is written and savePicture is not called.
        if (System.IO.File.Exists(path))
        {
            return;
        }

        // CreateNew throws if the file exists by the time it is opened.
        System.IO.Stream fStream = new System.IO.FileStream(path, System.IO.FileMode.CreateNew);
        fStream.Write(data, 0, data.Length);
        fStream.Close();

        mAndroidCall.CallStatic("savePicture", path);
    }
}

/// <summary>
/// iOS bridge; each override calls one native function linked into the app through __Internal.
/// </summary>
public class iOS : Platform
{

    [DllImport("__Internal")]
    private static extern void _InitSDKManager();

    [DllImport("__Internal")]
    private static extern void _SetSDKInfo(int type,string info1,string info2);

    [DllImport("__Internal")]
    private static extern void _Login(int sdkType);

    [DllImport("__Internal")]
    private static extern void _Order(int sdkType,string order);
	
	[DllImport("__Internal")]
    private static extern void _OrderWith(int sdkType,string orderID,string productID,string productTitle,string productDes,string productPrice);

    [DllImport("__Internal")]
    private static extern void _Copy(string content);

    [DllImport("__Internal")]
    private static extern void _SavePicture(string path);

    [DllImport("__Internal")]
    private static extern string _GetIPv6Address(string host, string port);

    public override void Init()
    {
        _InitSDKManager();
        // Here the partner ID is passed before the app ID.
        _SetSDKInfo(1, Manager_SDK.WxPartnerID, Manager_SDK.WxAppID);
    }

    public override void RequestLogin(int sdkType)
    {
        _Login(sdkType);
    }

    public override void RequestOrder(int sdkType, string order)
    {
        UnityEngine.Debug.Log("RequestOrder: " + (SDKPayType)sdkType + "  order: " + order);
        _Order(sdkType, order);
    }
	
	public override void RequestOrder(int sdkType,string orderID,string productID,string productTitle,string productDes,string productPrice,string info)
    {
        _OrderWith(sdkType,orderID,productID,productTitle,productDes,productPrice);
    }

    public override void CopyToClipboard(string content)
    {
        _Copy(content);
    }

    public override void SaveToAlbum(string path)
    {
        _SavePicture(path);
    }

    public override string GetIPv6Address(string host, string port)
    {
        return _GetIPv6Address(host, port);
    }
}

public class CSVReader {

    private static string SPLIT_RE = ",";

	/// <summary>
	/// Matches any of CRLF, LFCR, LF or CR as a line break.
	/// </summary>
	private static string LINE_SPLIT_RE = @"\r\n|\n\r|\n|\r";
	private static char[] TRIM_CHARS = {'\"'};

	public static List<Dictionary<string, object>> Read(string data) {
		var list = new List<Dictionary<string, object>>();
		try{
			string[] lines = Regex.Split (data, LINE_SPLIT_RE);

            if (lines.Length <= 2) return list;

			// Splits on every plain comma, so a quoted field containing a comma becomes two
			// fields.
			string[] header = Regex.Split(lines[1], SPLIT_RE);
			for(int i=2; i < lines.Length; i++) {
					
				string[] values = Regex.Split(lines[i], SPLIT_RE);
				// Rows whose first field is empty, including blank lines, are skipped.
				if(values.Length == 0 || values[0] == "") continue;
	
				var entry = new Dictionary<string, object>();
					// Values past the header's length are dropped; a short row simply lacks the
					// later keys.
					for(int j=0; j < header.Length && j < values.Length; j++ ) {
						string value = values[j];
						// Strips surrounding double quotes and removes every backslash.
						value = value.TrimStart(TRIM_CHARS).TrimEnd(TRIM_CHARS).Replace("\\", "");
						object finalvalue = value;
						int n;
						float f;
						// Int is tried before float: "3" becomes int 3, "3.5" becomes float 3.5,
						// and "abc" stays a string.
						if(int.TryParse(value, out n)) {
							finalvalue = n;
						} else if (float.TryParse(value, out f)) {
							finalvalue = f;
						}
						// If two headers share a name, the later column overwrites the earlier
						// one.
						entry[header[j]] = finalvalue;
					}
				list.Add (entry);
			}
		}catch(Exception e) {
			Debug.LogError(e);
		}
		return list;
	}
}

/// <summary>
/// Shows an on-screen FPS label, recalculated every updateInterval seconds.
/// </summary>
public class DrawFPS : MonoBehaviour
{
    
    public GUIStyle style;
    
    // 更新周期（秒）
    public float updateInterval = 0.5F;

    private float accum = 0.0F; // FPS累计
    private float frames = 0.0F; // 帧数
    private float timeleft; // Left time for current interval
    private float mLastFps;
    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        // 计算FPS
        UpdateTime();
    }

    void OnGUI()
    {
        // 绘制FPS
        DrawFps();
    }

    private void DrawFps()
    {

        // Green above 48, yellow above 24 up to 48, and red at 24 or below.
        if (mLastFps > 48)
        {
            GUI.color = new Color(0, 1, 0);
        }
        else if (mLastFps > 24)
        {
            GUI.color = new Color(1, 1, 0);
        }
        else
        {
            GUI.color = new Color(1, 0, 0);
        }
        GUI.Label(new Rect(Screen.width / 4, 8, 256, 96), "FPS:" + mLastFps, style);
    }

    private void UpdateTime()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's instantaneous rate scaled by timeScale; with deltaTime 0.02 and
        // timeScale 1, it adds 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            // Truncated average of the per-frame rates; for example, 25 frames summing to 1250
            // give 50.
            mLastFps = (int)(accum / frames);
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
} 
