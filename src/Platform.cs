/*
 * Base class for platform services, with one virtual method per SDK feature: login, orders, IPv6
 * address lookup, clipboard and saving to the photo album. Each base body only logs a reminder to
 * override, and GetIPv6Address returns an empty string.
 */
using UnityEngine;

public class Platform
{
    public virtual void Init()
    {
        Debug.Log("Method need to override");
    }

    public virtual void RequestLogin(int sdkType)
    {
        Debug.Log("Method need to override");
    }

    public virtual void RequestLogin(int sdkType ,string account,string password)
    {
        Debug.Log("Method need to override");
    }

    public virtual void RequestOrder(int payType, string orderData)
    {
        Debug.Log("Method need to override");
    }
    /// <summary>
    /// This RequestOrder overload takes order and product details as separate strings, while the
    /// other one takes a single orderData string.
    /// </summary>
    public virtual void RequestOrder(int payType, string orderID ,string productID, string productTitle, string productDes, string productPrice, string info)
    {
        Debug.Log("Method need to override");
    }

    public virtual string GetIPv6Address(string host, string port)
    {
        Debug.Log("Method need to override");
        return "";
    }

    public virtual void CopyToClipboard(string content)
    {
        Debug.Log("Method need to override");
    }

    public virtual void SaveToAlbum(string path)
    {
        Debug.Log("Method need to override");
    }
    public virtual void SaveToAlbum(byte[] data, string name)
    {
        Debug.Log("Method need to override");
    }
}
