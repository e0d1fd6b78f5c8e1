using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Rank, chat, guild, battle and the monster-kill report, on the local server after a created role.</summary>
public class SocialBattleTests
{
    /// <summary>
    /// Sends as the chat screen's send button does. In local mode the new-message push runs at once and ends
    /// at the open chat screens and the ticker, which no scene holds here: Unity logs that and goes on.
    /// </summary>
    static void Say(MessageData message)
    {
        try { UILogic.Instance.Request_MessageSend(message, null); } catch (NullReferenceException) { }
    }

    [Fact]
    public void RankDataForEachBoardOfTheRankScreenWithItsRewards()
    {
        PlayerData player = GameRun.NewPlayer("ranker");

        foreach (int type in new[] { 5, 6, 8 })
        {
            ArrayList reply = GameRun.Call(cb => UILogic.Instance.Request_RankData(type, cb));
            List<RankData> datas = (List<RankData>)reply[3];
            List<RankRewardConfig> rewards = Game.Data.GetRankRewardConfigs(type);
            rewards.Sort();

            Assert.Equal(new object[] { 0, type, 1 }, reply.GetRange(0, 3).ToArray());
            Assert.Equal(100, datas.Count);
            Assert.Equal((1, player.ID, 10000), (datas[0].rank, datas[0].ID, datas[0].number));
            Assert.Equal(new[] { 1, 2, 11 }, rewards.ConvertAll(o => o.from));
            Assert.Equal(0, rewards[0].CompareTo(rewards[0]));
            Assert.Equal(500, rewards[0].reward[1]);
        }
    }

    [Fact]
    public void MessageSendReachesTheChatListsWithBlockedWordsMasked()
    {
        PlayerData player = GameRun.NewPlayer("talker");
        GameRun.Call(cb => UILogic.Instance.Request_GuildJoin(3, "g1", cb));

        Say(new MessageData { type = (int)MessageType.Guild, message = Game.Data.GetMaskString("hello all"), parameter = player.guildID });
        Say(new MessageData { type = (int)MessageType.Guild, message = Game.Data.GetMaskString("oh shit"), parameter = player.guildID });
        Say(new MessageData { type = (int)MessageType.World, message = Game.Data.GetMaskString("to the world") });

        List<MessageData> guild = player.messages[(int)MessageType.Guild];
        Assert.Equal(new[] { "hello all", "oh ****" }, guild.ConvertAll(o => o.message));
        Assert.Equal((player.ID, "Herotalker", "g1"), (guild[0].userID, guild[0].userName, guild[0].parameter));
        Assert.Equal(player.ID, UILogic.Instance.GetUserID("Herotalker"));
        // A world message goes to the ticker only, not to the chat lists.
        Assert.False(player.messages.ContainsKey((int)MessageType.World));
    }

    [Fact]
    public void GuildSearchCreateJoinNoticeLeaveAndDissolve()
    {
        PlayerData player = GameRun.NewPlayer("guilder");

        Assert.Equal(new object[] { 0, 0, null, null }, GameRun.Call(cb => UILogic.Instance.Request_GuildSearch(1, "", "", cb)).ToArray());
        Assert.Equal(new object[] { 0, null }, GameRun.Call(cb => UILogic.Instance.Request_GuildCreate(2, "Clan", "Hello", cb)).ToArray());
        Assert.Equal(new object[] { 0 }, GameRun.Call(cb => UILogic.Instance.Request_GuildJoin(3, "g1", cb)).ToArray());
        Assert.Equal("g1", player.guildID);
        Assert.Equal(new object[] { 0, null }, GameRun.Call(cb => UILogic.Instance.Request_GuildNotice(4, "Hi", cb)).ToArray());

        Assert.Equal(new object[] { 0, 5, null }, GameRun.Call(cb => UILogic.Instance.Request_GuildOperater(5, "", cb)).ToArray());
        Assert.Equal("", player.guildID);
        GameRun.Call(cb => UILogic.Instance.Request_GuildJoin(3, "g2", cb));
        Assert.Equal(new object[] { 0, 8, null }, GameRun.Call(cb => UILogic.Instance.Request_GuildOperater(8, "", cb)).ToArray());
        Assert.Equal("", player.guildID);
    }

    [Fact]
    public void BattleJoinDetailVideoAndTheBattleEndPush()
    {
        PlayerData player = GameRun.NewPlayer("fighter");

        ArrayList join = GameRun.Call(cb => UILogic.Instance.Request_BattleJoin(new List<int> { 3501, 3502, 3503 }, 2, cb));
        Assert.Equal(new object[] { 0 }, join.ToArray());
        Assert.Equal(2, player.fieldID);
        Assert.Equal(new List<int> { 3501, 3502, 3503 }, player.heroMarch);

        ArrayList detail = GameRun.Call(cb => UILogic.Instance.Request_BattleDetail(7, cb));
        BattleGame battle = (BattleGame)detail[2];
        Assert.Equal(new object[] { 0, 7 }, detail.GetRange(0, 2).ToArray());
        Assert.Equal(7, battle.battleID);
        Assert.Equal((player.ID, "Herofighter"), (battle.players[0].ID, battle.players[0].name));

        ArrayList video = GameRun.Call(cb => UILogic.Instance.Request_BattleVideo(7, 1, 0, cb));
        Assert.Equal(0, video[0]);
        Assert.IsType<VideoData>(video[1]);

        Response_BattleEnd end = new Response_BattleEnd { battle = new BattleData { ID = 7, ticker = 100, winAmount = 1, reward = new List<PropData> { new PropData { propID = 1, propAmount = 50 } } } };
        Main.Instance.serverLogic.Response(Main.Instance.deviceID, (int)MainID.UI, (int)UISubID.BattleEnd, 0, 0, PackageBuilder.Encode(end));
        // The push records the battle, then goes on to the gate screen and the ticker, which no scene holds here.
        Assert.True(PlayerLoop.StepUntil(() => player.battles.Count == 1, 300));
        Assert.Equal((7, 50), (player.battles[0].ID, player.battles[0].reward[0].propAmount));
        Assert.Equal(0, player.fieldID);
        Assert.Empty(player.heroMarch);
    }

    [Fact]
    public void MonsterKillIsConfirmedAndCountsTowardKillTasks()
    {
        GameRun.NewPlayer("hunter");
        // Manager_Activity.Init, run where the user data is loaded, built the record tables; the tasks being
        // done are registered as Init registers them.
        OneTaskData kills = new OneTaskData { ID = 1 };
        OneTaskData bossKills = new OneTaskData { ID = 2 };
        Main.Activity.ResigsterTaskEvent(kills);
        Main.Activity.ResigsterTaskEvent(bossKills);

        // As Monster.OnBeHit reports a killing blow on monster 3 (a boss, type 3) to be confirmed.
        ArrayList reply = null;
        GameLogic.Instance.Request_MonsterKilled(1, 0, 3, values => reply = new ArrayList(values));

        Assert.Equal(new ArrayList { 0 }, reply);
        Assert.Equal((1u, 1u), (kills.progress, bossKills.progress));
    }
}
