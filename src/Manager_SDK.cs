/*
 * Forwards payment order requests to a platform object that Init creates, always the Android
 * implementation. The order result string is relayed to orderResultCallback. Both RequestOrder
 * overloads return silently until Init has run.
 */
using UnityEngine;

public class Manager_SDK : MonoBehaviour {

    private Platform mPlatform;
    public CallBack<string> orderResultCallback;
    public static string WxAppID = "YOUR_WX_APP_ID";
    public static string WxPartnerID = "YOUR_WX_PARTNER_ID";
    public void Init()
    {
        Debug.Log("Manager_SDK Init: Android");
        mPlatform = new Android();
        mPlatform.Init();
    }

    /// <summary>
    /// Only logs the message it receives.
    /// </summary>
    public void SDKInit(string msg)
    {
        Debug.Log("SDKInit: " + msg);
    }

    public void RequestOrder(int payType,string orderData)
    {
        if (mPlatform == null)
        {
            return;
        }
        mPlatform.RequestOrder(payType, orderData);
    }
    public void RequestOrder(int payType,string produceID,string info)
    {
        if (mPlatform == null)
        {
            return;
        }
        // The unused positional arguments are filled with empty strings around the product ID and
        // info.
        mPlatform.RequestOrder(payType, "", produceID, "", "", "",info);
    }

    public void ResponseOrder(string result)
    {
        Debug.Log("ResponseOrder: " + result);
        if (result == "Success")
        {
        }
        else if (result == "Failed")
        {
        }
        // The callback receives the raw result string whatever its value.
        if (orderResultCallback != null)
        {
            orderResultCallback(result);
        }
    }
}
