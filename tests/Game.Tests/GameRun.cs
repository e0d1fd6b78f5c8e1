using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Starts the game as the host does, in a fresh working folder that holds a copy of the resources, and
/// drives it as the screens do: the config loaders as Panel_Start runs them, a request as a button
/// sends it, then frames until the reply arrives.
/// </summary>
public static class GameRun
{
    public const string Password = "secret";

    public static string Folder { get; private set; }

    /// <summary>
    /// Closes the previous run's listener, then starts with Main's fields as configure sets them;
    /// each start listens on a free loopback port so runs don't clash.
    /// </summary>
    public static Main Start(string folder = null, Action<Main> configure = null)
    {
        if (folder == null)
        {
            folder = Path.Combine(Path.GetTempPath(), "game_" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "Assets"), Path.Combine(folder, "Assets"));
        }
        Folder = folder;
        Directory.SetCurrentDirectory(folder);
        if (ServerMain.Instance != null)
        {
            ServerMain.Instance.Close();
        }
        Main main = GameHost.Start(m => { m.serverPort = FreePort(); configure?.Invoke(m); });
        LoadConfigs();
        return main;
    }

    public static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dir.Replace(from, to));
        }
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            File.Copy(file, file.Replace(from, to), true);
        }
    }

    public static void LoadConfigs()
    {
        List<Callback> loaders = Game.Data.LoadConfigAsync();
        for (int i = 0; i < loaders.Count; i++)
        {
            loaders[i]();
        }
        Game.Data.ConfigLoaded = true;
    }

    /// <summary>Sends a request and runs frames until its callback has run; gives the callback's values.</summary>
    public static ArrayList Call(Action<CallbackWithArray> request)
    {
        ArrayList result = null;
        request(values => result = new ArrayList(values));
        if (!PlayerLoop.StepUntil(() => result != null, 300))
        {
            throw new TimeoutException("no reply");
        }
        return result;
    }

    /// <summary>
    /// Sends a request whose reply goes on to an open screen, which stops it before the callback
    /// (the player loop logs that and goes on); runs frames until what it changes has arrived.
    /// </summary>
    public static void Send(Action<CallbackWithArray> request, Func<bool> arrived)
    {
        request(null);
        if (!PlayerLoop.StepUntil(arrived, 300))
        {
            throw new TimeoutException("no reply");
        }
    }

    /// <summary>A reward reaching both sides as every reward handler applies it: the server's PropUpdate, the client's PropReward.</summary>
    public static void Grant(PlayerData player, params (int id, int amount)[] props)
    {
        List<PropData> server = new List<PropData>();
        List<PropData> client = new List<PropData>();
        foreach (var p in props)
        {
            server.Add(new PropData { propID = p.id, lastNumber = p.amount });
            client.Add(new PropData { propID = p.id, lastNumber = p.amount });
        }
        Main.Instance.serverLogic.UserPool[Main.Instance.deviceID].PropUpdate(server);
        player.PropReward(client);
    }

    public static string UserFile(string account)
    {
        return Path.Combine(Folder, "Assets/Resources/Data/ServersData", Main.Instance.ServersName, account + ".txt");
    }

    /// <summary>Register, login, role check and role creation, as the login and create screens run them, up to the Game scene.</summary>
    public static PlayerData NewPlayer(string account = "tester")
    {
        Start();
        Call(cb => UILogic.Instance.Request_Register(account, Password, cb));
        ArrayList login = Call(cb => UILogic.Instance.Request_Login(account, Password, cb));
        ArrayList role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        Call(cb => UILogic.Instance.Request_CreateRole((string)role[1], "Hero" + account, 1, new List<int> { 0, 2, 4 }, cb));
        PlayerLoop.StepUntil(() => UILogic.Instance.player != null && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game", 300);
        return UILogic.Instance.player;
    }

    /// <summary>Quits as the player does (ExitGame saves the user), starts again in the same folder, logs in and enters the game.</summary>
    public static PlayerData Restart(string account)
    {
        Main.Instance.ExitGame();
        PlayerLoop.Step(2);
        Start(Folder);
        ArrayList login = Call(cb => UILogic.Instance.Request_Login(account, Password, cb));
        ArrayList role = Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        Call(cb => UILogic.Instance.Request_GameEnter((string)role[1], cb));
        if (!PlayerLoop.StepUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game", 300))
        {
            throw new TimeoutException("the saved user did not load");
        }
        return UILogic.Instance.player;
    }
}
