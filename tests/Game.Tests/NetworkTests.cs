/*
 * Drives the game client over a real loopback socket instead of the local server, and checks four
 * things: connecting, the account path into the Game scene, a restart that re-enters the saved
 * role, and disconnects. StartOverNetwork must run first in each test, because it clears the
 * shared states list and hooks connectCB so that every reported connection state is appended to
 * it. Opens and Call both wait through Until, which steps frames and sleeps so the socket threads
 * can deliver. Opens reads only the newest entry in states.
 */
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
    /// <summary>
    /// Connection states in the order connectCB reported them. The tests expect 1 once open, -1
    /// after a disconnect and 0 when a connect finds no listener. xUnit builds a new instance per
    /// test, so the list is never shared between tests.
    /// </summary>
    List<int> states = new List<int>();

    Main StartOverNetwork(string folder = null)
    {
        // Cleared so that, on the second start within one test, an open state left from the first
        // start cannot satisfy Opens.
        states.Clear();
        Main main = GameRun.Start(folder, m => { m.localServer = false; m.serverIP = "localhost"; });
        // The method group turns every reported state into one appended entry.
        main.network.connectCB = states.Add;
        return main;
    }

    /// <summary>Runs frames, with a short real pause for the socket threads, until the condition holds (five seconds at most).</summary>
    static bool Until(Func<bool> condition, int milliseconds = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            PlayerLoop.Step();
            Thread.Sleep(5);
        }
        // The condition is checked once more after the loop, so one that turned true during the
        // final step still counts.
        return condition();
    }

    /// <summary>
    /// Waits until connectCB reports the connection open. WebSocket4Net 0.15.1 now and then leaves a
    /// loopback connect in Connecting for ever, with no event (seen under load, also outside this game);
    /// the connect is then asked again, as a player would.
    /// </summary>
    bool Opens(Action again)
    {
        for (int i = 0; i < 3; i++)
        {
            // Only the newest state is tested, so an open that was later followed by a close does
            // not pass.
            if (Until(() => states.Count > 0 && states[states.Count - 1] == 1, 4000))
            {
                return true;
            }
            // Runs after each failed wait, the third included. With three waits of 4000 ms, a
            // connect that never opens gives false after about twelve seconds.
            again();
        }
        return false;
    }

    static ArrayList Call(Action<CallbackWithArray> request)
    {
        ArrayList result = null;
        // The reply values are copied into a new list, and the non-null result is what ends the
        // wait below.
        request(values => result = new ArrayList(values));
        Assert.True(Until(() => result != null), "no reply");
        return result;
    }

    [Fact]
    public void ConnectReachesConnectCBAsConnected()
    {
        Main main = StartOverNetwork();

        Assert.True(Opens(() => main.network.ConnectServer(main.serverIP, main.serverPort.ToString())));
        Assert.Equal(ClientStatus.Connected, main.network.NetWorkState());
    }

    [Fact]
    public void AccountPathToTheGameSceneGoesThroughTheSocket()
    {
        Main main = StartOverNetwork();
        Assert.True(Opens(() => main.network.ConnectServer(main.serverIP, main.serverPort.ToString())));

        Assert.Equal(new ArrayList { 0, "erin", "erin" }, Call(cb => UILogic.Instance.Request_Register("erin", GameRun.Password, cb)));
        ArrayList login = Call(cb => UILogic.Instance.Request_Login("erin", GameRun.Password, cb));
        ArrayList role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        Call(cb => UILogic.Instance.Request_CreateRole((string)role[1], "Heroerin", 1, new List<int> { 0, 2, 4 }, cb));
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Game"));
        Assert.Equal("Heroerin", UILogic.Instance.player.name);

        Main.Instance.ExitGame();
        // Polled, because the file on disk is read repeatedly until it holds the role name written
        // at exit.
        Assert.True(Until(() => File.ReadAllText(GameRun.UserFile("erin")).Contains("\"userName\":\"Heroerin\"")));

        main = StartOverNetwork(GameRun.Folder);
        Assert.True(Opens(() => main.network.ConnectServer(main.serverIP, main.serverPort.ToString())));
        login = Call(cb => UILogic.Instance.Request_Login("erin", GameRun.Password, cb));
        role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        // 1u is a uint, and it is compared with the boxed reply value as objects; an int 1 would
        // not be equal.
        Assert.Equal(1u, role[2]);
        Assert.Equal(0, Call(cb => UILogic.Instance.Request_GameEnter((string)role[1], cb))[0]);
        Assert.True(Until(() => SceneManager.GetActiveScene().name == "Game"));
        Assert.Equal("Heroerin", UILogic.Instance.player.name);
    }

    [Fact]
    public void DisconnectReconnectAndAPortWhereNothingListens()
    {
        Main main = StartOverNetwork();
        Assert.True(Opens(() => main.network.ConnectServer(main.serverIP, main.serverPort.ToString())));

        main.client.Disconnect();
        Assert.True(Until(() => states[states.Count - 1] == -1));
        main.client.Reconnect();
        Assert.True(Opens(() => main.network.ConnectServer(main.serverIP, main.serverPort.ToString())));
        // A register over the reconnected socket shows that the socket carries requests again, not
        // just that its state reads open.
        Assert.Equal(0, Call(cb => UILogic.Instance.Request_Register("frank", GameRun.Password, cb))[0]);

        main.client.Disconnect();
        Assert.True(Until(() => states[states.Count - 1] == -1));
        // Counting entries first lets the check below look at the first state reported after this
        // connect, whatever came before.
        int before = states.Count;
        main.network.ConnectServer("localhost", GameRun.FreePort().ToString());
        Assert.True(Until(() => states.Count > before));
        Assert.Equal(0, states[before]);
    }
}
