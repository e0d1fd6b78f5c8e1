/*
 * Covers the shop order request, the platform layer reached through the SDK manager, the local
 * resource version file, and the download manager's texture and folder helpers. Every order result
 * is collected through the SDK's orderResultCallback. The private platform object is read by
 * reflection, and console output is captured to see which device calls it printed. Files are
 * written under Application.persistentDataPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

/// <summary>Payment through the SDK, the platform layer on the Android stand-in, the resource version and local files.</summary>
public class PlatformTests
{
    [Fact]
    public void ChargeOrderGoesFromTheServerToThePhoneWhichAnswersUnpaid()
    {
        PlayerData player = GameRun.NewPlayer("payer");
        List<string> results = new List<string>();
        // Panel_Shop.InitPanel sets its PayResult here.
        Main.Instance.SDK.orderResultCallback = results.Add;

        // Panel_Shop.Pay sends pay type 0 as Alipay (6) and the others as WeChat (7), with the charge's ID.
        ArrayList alipay = GameRun.Call(cb => UILogic.Instance.Request_GoodsOrderInfo(6, 3, cb));
        Assert.Equal(0, alipay[0]);
        Assert.EndsWith("&total_amount=68&body=3", (string)alipay[1]);
        // Each order request adds one result through the callback, so after one order the list
        // holds a single Failed.
        Assert.Equal(new List<string> { "Failed" }, results);

        ArrayList wechat = GameRun.Call(cb => UILogic.Instance.Request_GoodsOrderInfo(7, 4, cb));
        WechatOrder order = LitJson.JsonMapper.ToObject<WechatOrder>((string)wechat[1]);
        // The WeChat reply is JSON; attach carries the charge ID as text, and total_fee is an
        // integer amount.
        Assert.Equal("4", order.attach);
        Assert.Equal(12800, order.total_fee);
        // Checks that the second order got an order number of its own, not one already in the
        // first reply.
        Assert.DoesNotContain(order.out_trade_no, (string)alipay[1]);
        Assert.Equal(new List<string> { "Failed", "Failed" }, results);
        // Nothing was paid, so prop 1 stays at zero.
        Assert.Equal(0, player.PropAmount(1));

        // A charge ID the server does not know is answered with code 2 and no order.
        Assert.Equal(new ArrayList { 2 }, GameRun.Call(cb => UILogic.Instance.Request_GoodsOrderInfo(6, 99, cb)));
    }

    [Fact]
    public void CopyToClipboardReachesTheDeviceAndSaveToAlbumNeedsThePhonesCameraFolder()
    {
        GameRun.Start();
        // If the private field mPlatform is renamed, GetField returns null and GetValue then
        // throws a NullReferenceException rather than failing an assertion.
        Platform platform = (Platform)typeof(Manager_SDK).GetField("mPlatform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main.Instance.SDK);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            platform.CopyToClipboard("ABC123");
            // This machine is no phone: /mnt/sdcard/DCIM/Camera/ is missing, so the write fails before savePicture.
            Assert.Throws<DirectoryNotFoundException>(() => platform.SaveToAlbum(new byte[] { 1 }, "shot.png"));
        }
        finally
        {
            // Restored in finally so that a failing assertion inside the try does not leave later
            // output going into log.
            Console.SetOut(console);
        }
        Assert.Contains("com.unity3d.player.AndroidCall.copy(ABC123)", log.ToString());
        Assert.DoesNotContain("savePicture", log.ToString());
    }

    [Fact]
    public void LocalResourceVersionKeepsThePackagesOnDiskWithTheirOwnMD5()
    {
        GameRun.Start();
        string res = Application.persistentDataPath + "/Res/";
        Directory.CreateDirectory(res);
        // The Res folder exists but holds no Version.cf yet, so reading the version throws.
        Assert.Throws<FileNotFoundException>(() => Main.Version.GetLocalResourceVersion());

        File.WriteAllText(res + "ui.rp", "bundle");
        // The version file lists ui and sound, but only ui.rp exists on disk.
        File.WriteAllText(res + "Version.cf", "{\"version\":3,\"resources\":[{\"name\":\"ui\",\"version\":3,\"MD5\":\"old\",\"size\":6},{\"name\":\"sound\",\"version\":3,\"MD5\":\"old\",\"size\":6}]}");
        Dictionary<string, ResourceInfo> local = Main.Version.GetLocalResourceVersion();

        // Only packages whose file is on disk are kept, so sound drops out.
        Assert.Equal(new[] { "ui" }, local.Keys);
        // The MD5 is recomputed from the file's bytes as lowercase hex and replaces the listed
        // value old.
        Assert.Equal(Convert.ToHexString(MD5.HashData(File.ReadAllBytes(res + "ui.rp"))).ToLowerInvariant(), local["ui"].MD5);
        Assert.True(Main.Version.OtherPayAvailable());
        Main.Version.SetVersionCode(1);
        // OtherPayAvailable turns false once the version code is set to 1.
        Assert.False(Main.Version.OtherPayAvailable());
    }

    [Fact]
    public void LocalTextureTakesThePngSizeAndDeleteFolderEmptiesTheFolder()
    {
        GameRun.Start();
        Manager_Download download = Main.Instance.gameObject.AddComponent<Manager_Download>();
        string dir = Path.Combine(Application.persistentDataPath, "Texture");
        // A subfolder holding a file shows that DeleteFolder reaches nested entries.
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "sub", "a.txt"), "a");
        string png = Path.Combine(dir, "head.png");
        // A 3 x 2 PNG.
        File.WriteAllBytes(png, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg=="));

        Texture2D texture = download.LoadLocalTextureByIO(png);
        Assert.Equal(3, texture.width);
        Assert.Equal(2, texture.height);

        Manager_Download.DeleteFolder(dir);
        Assert.True(Directory.Exists(dir));
        // DeleteFolder empties the folder but leaves the folder itself in place.
        Assert.Empty(Directory.GetFileSystemEntries(dir));
    }
}
