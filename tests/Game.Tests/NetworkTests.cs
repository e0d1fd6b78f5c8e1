using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Playing over the network: the client's WebSocket to the game's own listener, on loopback only.</summary>
public class NetworkTests
{
    List<int> states = new List<int>();

    Main StartOverNetwork(string folder = null)
    {
        states.Clear();
        Main main = GameRun.Start(folder, m => { m.localServer = false; m.serverIP = "localhost"; });
        main.network.connectCB = states.Add;
        return main;
    }

    /// <summary>Runs frames, with a short real pause for the socket threads, until the condition holds (five seconds at most).</summary>
    static bool Until(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 5000)
        {
            PlayerLoop.Step();
            Thread.Sleep(5);
        }
        return condition();
    }

    static ArrayList Call(Action<CallbackWithArray> request)
    {
        ArrayList result = null;
        request(values => result = new ArrayList(values));
        Assert.True(Until(() => result != null), "no reply");
        return result;
    }

    [Fact]
    public void ConnectReachesConnectCBAsConnected()
    {
        Main main = StartOverNetwork();

        Assert.True(Until(() => states.Count > 0));
        Assert.Equal(new List<int> { 1 }, states);
        Assert.Equal(ClientStatus.Connected, main.network.NetWorkState());
    }

    [Fact]
    public void AccountPathToTheGameSceneGoesThroughTheSocket()
    {
        StartOverNetwork();
        Assert.True(Until(() => states.Contains(1)));

        Assert.Equal(new ArrayList { 0, "erin", "erin" }, Call(cb => UILogic.Instance.Request_Register("erin", GameRun.Password, cb)));
        ArrayList login = Call(cb => UILogic.Instance.Request_Login("erin", GameRun.Password, cb));
        ArrayList role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        Call(cb => UILogic.Instance.Request_CreateRole((string)role[1], "Heroerin", 1, new List<int> { 0, 2, 4 }, cb));
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Game"));
        Assert.Equal("Heroerin", UILogic.Instance.player.name);

        Main.Instance.ExitGame();
        Assert.True(Until(() => File.ReadAllText(GameRun.UserFile("erin")).Contains("\"userName\":\"Heroerin\"")));

        StartOverNetwork(GameRun.Folder);
        Assert.True(Until(() => states.Contains(1)));
        login = Call(cb => UILogic.Instance.Request_Login("erin", GameRun.Password, cb));
        role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        Assert.Equal(1u, role[2]);
        Assert.Equal(0, Call(cb => UILogic.Instance.Request_GameEnter((string)role[1], cb))[0]);
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Game"));
        Assert.Equal("Heroerin", UILogic.Instance.player.name);
    }

    [Fact]
    public void DisconnectReconnectAndAPortWhereNothingListens()
    {
        Main main = StartOverNetwork();
        Assert.True(Until(() => states.Contains(1)));

        main.client.Disconnect();
        Assert.True(Until(() => states.Count == 2));
        Assert.Equal(-1, states[1]);
        main.client.Reconnect();
        Assert.True(Until(() => states.Count == 3));
        Assert.Equal(1, states[2]);
        Assert.Equal(0, Call(cb => UILogic.Instance.Request_Register("frank", GameRun.Password, cb))[0]);

        main.client.Disconnect();
        Assert.True(Until(() => states.Count == 4));
        main.network.ConnectServer("localhost", GameRun.FreePort().ToString());
        Assert.True(Until(() => states.Count == 5));
        Assert.Equal(0, states[4]);
    }
}
