/*
 * Checks the start and the account path on the local server. Start-up loads the configs and opens
 * the Login scene, register and login answer with reply codes, notices and the server list arrive,
 * and a role survives a logout or a quit. GameRun.Call waits for each reply, while PlayerLoop
 * steps frames where scene changes or saves need them. A second GameRun.Start given GameRun.Folder
 * reuses the files the first start saved.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The start, and the account path to the Game scene, on the local server.</summary>
public class StartTests
{
    [Fact]
    public void StartRunsMainAwakeAndLoadsEveryConfig()
    {
        Main main = GameRun.Start();

        Assert.True(Game.Data.ConfigLoaded);
        Assert.NotNull(MainLogic.Instance);
        Assert.NotNull(Game.Data.GetPropConfig(1));
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        PlayerLoop.Step(10);
        // Ten frames after start must not have asked the loop to quit.
        Assert.False(PlayerLoop.HasQuit);
    }

    [Fact]
    public void RegisterWritesTheUserFileAndKeepsTheAccount()
    {
        GameRun.Start();

        ArrayList reply = GameRun.Call(cb => UILogic.Instance.Request_Register("alice", GameRun.Password, cb));

        Assert.Equal(new ArrayList { 0, "alice", "alice" }, reply);
        Assert.True(File.Exists(GameRun.UserFile("alice")));
        // The account and password are kept in the game settings as well as in the user file.
        Assert.Equal("alice", Game.Setting.account);
        Assert.Equal(GameRun.Password, Game.Setting.password);

        // A second register of the same account is refused and leaves its file as it was.
        string saved = File.ReadAllText(GameRun.UserFile("alice"));
        // A duplicate register is expected to answer with code 6 alone, even with a different
        // password.
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_Register("alice", "other", cb)));
        Assert.Equal(saved, File.ReadAllText(GameRun.UserFile("alice")));
    }

    [Fact]
    public void LoginChecksAccountAndPassword()
    {
        GameRun.Start();
        GameRun.Call(cb => UILogic.Instance.Request_Register("bob", GameRun.Password, cb));

        Assert.Equal(new ArrayList { 0, "bob", "bob" }, GameRun.Call(cb => UILogic.Instance.Request_Login("bob", GameRun.Password, cb)));
        // A wrong password gets code 6 and an unknown account gets code 2, so the two failures can
        // be told apart.
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_Login("bob", "wrong", cb)));
        Assert.Equal(new ArrayList { 2 }, GameRun.Call(cb => UILogic.Instance.Request_Login("nobody", GameRun.Password, cb)));
    }

    [Fact]
    public void NoticeAndServerListArrive()
    {
        GameRun.Start();

        ArrayList notice = GameRun.Call(cb => UILogic.Instance.Request_SystemNotice(cb));
        ArrayList servers = GameRun.Call(cb => UILogic.Instance.Request_ServerList(cb));

        Assert.Equal(0, notice[0]);
        Assert.Single((List<NoticeData>)notice[1]);
        // The first listed server has ID 1, the server that ServerRole is asked about in the role
        // test.
        Assert.Equal(1u, ((List<ServerData>)servers[1])[0].serverID);
    }

    [Fact]
    public void CreateRoleThenLogoutThenGameEnterOnASecondStart()
    {
        PlayerData player = GameRun.NewPlayer("carol");

        Assert.NotNull(player);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, player.camp);
        Assert.Equal("Herocarol", player.name);

        Main.Instance.ExitGame();
        PlayerLoop.Step(2);
        Assert.Contains("\"userName\":\"Herocarol\"", File.ReadAllText(GameRun.UserFile("carol")));
        // Exit writes GameSetting.xml as well as the user file.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameSetting.xml")));

        GameRun.Start(GameRun.Folder);
        ArrayList login = GameRun.Call(cb => UILogic.Instance.Request_Login("carol", GameRun.Password, cb));
        ArrayList role = GameRun.Call(cb => UILogic.Instance.Request_ServerRole((string)login[2], 1, cb));
        // The third value of the role reply is compared as the uint 1; an int 1 would not equal
        // the boxed value.
        Assert.Equal(1u, role[2]);
        Assert.Equal(0, GameRun.Call(cb => UILogic.Instance.Request_GameEnter((string)role[1], cb))[0]);
        // Entering the game switches scene over frames, so up to 300 frames are stepped.
        Assert.True(PlayerLoop.StepUntil(() => SceneManager.GetActiveScene().name == "Game", 300));
        Assert.Equal("Herocarol", UILogic.Instance.player.name);
    }

    [Fact]
    public void QuitLogsOutAndSavesTheUserAndTheSettings()
    {
        GameRun.NewPlayer("dave");

        // Quitting the loop alone, with no ExitGame, must still save both the user file and the
        // settings.
        PlayerLoop.Quit();

        Assert.Contains("\"userName\":\"Herodave\"", File.ReadAllText(GameRun.UserFile("dave")));
        Assert.Contains("dave", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameSetting.xml")));
    }
}
