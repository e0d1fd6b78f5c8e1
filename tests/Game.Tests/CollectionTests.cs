/*
 * Tests that drive the game's requests through UILogic and check the result on both sides: the
 * client's PlayerData and the local server's UserData for the same device. GameRun builds or
 * restarts a player and turns each callback reply into an ArrayList, so every reply is compared as
 * a whole list. Asynchronous work, such as activity joins and timers, is awaited with
 * PlayerLoop.StepUntil, capped at 300 steps. MoveClock changes the static clock offset that every
 * test shares, so each shift is undone in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mail, heroes and props, equipment, five-element levels, activities and tasks on the local server.</summary>
public class CollectionTests
{
    /// <summary>
    /// The server's record of the current player, keyed by device ID, used to check that each
    /// request changed the server as well as the client.
    /// </summary>
    static UserData ServerUser()
    {
        return Main.Instance.serverLogic.UserPool[Main.Instance.deviceID];
    }

    /// <summary>Moves the game clock (Tools.Now) by the given seconds, as the server time set at login does.</summary>
    static void MoveClock(int seconds)
    {
        // The offset is replaced, not added to: TimeDiffer stores server ticker minus local
        // ticker, so MoveClock(3600) sets Tools.Now one hour ahead and MoveClock(0) brings it
        // back.
        Tools.TimeDiffer((Tools.GetIntTime(DateTime.Now) + seconds).ToString());
    }

    [Fact]
    public void MailIsReadRewardedAndDeleted()
    {
        PlayerData player = GameRun.NewPlayer("mailer");
        // A new player starts with mails 1 and 2.
        Assert.Equal(new uint[] { 1, 2 }, player.mails.ConvertAll(o => o.ID).ToArray());

        Assert.Equal(new ArrayList { 0 }, GameRun.Call(cb => UILogic.Instance.Request_MailRead(1, cb)));
        Assert.Equal(1u, player.mails[0].readed);
        Assert.Equal(1u, ServerUser().mails[0].readed);

        // Deleting mail 2 is refused with 6 while its reward is unclaimed; after the claim, the
        // same delete succeeds.
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_MailDelete(2, cb)));
        Assert.Equal(new ArrayList { 0, 2, true }, GameRun.Call(cb => UILogic.Instance.Request_MailReward(2, cb)));
        // The claim is checked on both sides, giving 100 of prop 1 each.
        Assert.Equal(100, player.PropAmount(1));
        Assert.Equal(100, ServerUser().PropAmount(1));

        Assert.Equal(new ArrayList { 0 }, GameRun.Call(cb => UILogic.Instance.Request_MailDelete(2, cb)));
        Assert.Single(player.mails);
        Assert.Single(ServerUser().mails);
    }

    [Fact]
    public void HeroIsRecruitedFromPiecesAndTreated()
    {
        PlayerData player = GameRun.NewPlayer("recruiter");
        // Twelve pieces go in; the unlock leaves 2, so it takes 10.
        GameRun.Grant(player, (2501, 12));

        // A second unlock of the same hero is refused with 5.
        Assert.Equal(new ArrayList { 0, 3501, true }, GameRun.Call(cb => UILogic.Instance.Request_PropUnlock(3501, cb)));
        Assert.Equal(new List<int> { 3501 }, player.HeroList());
        Assert.Equal(2, player.PropAmount(2501));
        Assert.Equal(1, ServerUser().PropAmount(3501));
        Assert.Equal(2, ServerUser().PropAmount(2501));
        Assert.Equal(new ArrayList { 5 }, GameRun.Call(cb => UILogic.Instance.Request_PropUnlock(3501, cb)));

        // The state is set on the client only, so that the treat request has a hero to return to
        // state 0.
        player.GetHeroInfo(3501).state = 2;
        Assert.Equal(new ArrayList { 0, 3501 }, GameRun.Call(cb => UILogic.Instance.Request_HeroTreate(3501, cb)));
        Assert.Equal(0, player.GetHeroInfo(3501).state);
    }

    [Fact]
    public void ArtifactIsUpgradedResetAndRecycledAndARestartKeepsThat()
    {
        PlayerData player = GameRun.NewPlayer("collector");
        GameRun.Grant(player, (3201, 1), (2101, 5), (2, 2000));

        // A single upgrade spends 2 of prop 2101 and 500 of prop 2. The server keeps the new level
        // in attribute 1 of the package entry.
        Assert.Equal(new ArrayList { 0, 3201, false }, GameRun.Call(cb => UILogic.Instance.Request_PropUpgrade(3201, 1, cb)));
        Assert.Equal(2, player.ArtifactLevel(3201));
        Assert.Equal(3, player.PropAmount(2101));
        Assert.Equal(1500, player.PropAmount(2));
        Assert.Equal(3, ServerUser().PropAmount(2101));
        Assert.Equal(2, ServerUser().package.props[3201].attribute[1]);

        Assert.Equal(new ArrayList { 0, 3201, false }, GameRun.Call(cb => UILogic.Instance.Request_PropReset(3201, 2, cb)));
        Assert.Equal(1, player.ArtifactLevel(3201));
        // The restart reloads the player from the server, so the level checked afterwards is the
        // one the server kept.
        player = GameRun.Restart("collector");
        Assert.Equal(1, player.ArtifactLevel(3201));

        Assert.Equal(new ArrayList { 0, 3201, false }, GameRun.Call(cb => UILogic.Instance.Request_PropRecycle(3201, 1, cb)));
        Assert.Equal(0, player.ArtifactLevel(3201));
        // Once the level is 0, recycling again is refused with 2.
        Assert.Equal(new ArrayList { 2 }, GameRun.Call(cb => UILogic.Instance.Request_PropRecycle(3201, 1, cb)));
        Assert.Equal(0, GameRun.Restart("collector").ArtifactLevel(3201));
    }

    [Fact]
    public void EquipmentIsPutOnAndTakenOff()
    {
        PlayerData player = GameRun.NewPlayer("knight");
        // A copy is sent, so the request and not this test writes player.equipsOn. The whole slot
        // map goes with each change, and the count stays at 5.
        Dictionary<int, int> equipOnEnd = new Dictionary<int, int>(player.equipsOn);

        equipOnEnd[1] = 5101;
        Assert.Equal(new ArrayList { 0 }, GameRun.Call(cb => UILogic.Instance.Request_EquipmentChange(equipOnEnd, cb)));
        Assert.Equal(5101, player.equipsOn[1]);
        Assert.Equal(5, player.equipsOn.Count);

        equipOnEnd[1] = 0;
        // Setting the slot to 0 takes the item off.
        GameRun.Call(cb => UILogic.Instance.Request_EquipmentChange(equipOnEnd, cb));
        Assert.Equal(0, player.equipsOn[1]);
    }

    [Fact]
    public void FiveElementExperienceLevelsUp()
    {
        PlayerData player = GameRun.NewPlayer("scholar");
        // The five-element entry for prop 9 starts at level 1 with addValue 10.
        WZXCAttribute wuLi = player.wzxcAttribute.Find(o => o.propID == 9);
        Assert.Equal(1, wuLi.level);
        Assert.Equal(10, wuLi.addValue);

        // What a finished physical event hands out: the server adds the experience, the client gets its total.
        ServerUser().WZXCExperience(new List<PropData> { new PropData { propID = 9, lastNumber = 100 } });
        player.PropReward(new List<PropData> { new PropData { propID = 9, propAmount = 100, lastNumber = 100 } });

        // The level-up is picked up in a later frame, so the test steps until level 2. At that
        // point the 100 experience is used up and addValue is 20.
        Assert.True(PlayerLoop.StepUntil(() => wuLi.level == 2, 300));
        Assert.Equal(0, wuLi.exp);
        Assert.Equal(20, wuLi.addValue);
        Assert.Equal(2, ServerUser().attribute[30]);
        Assert.Equal(0, ServerUser().attribute[40]);
    }

    [Fact]
    public void ActivitiesAreUnlockedJoinedRewardedAndCompleted()
    {
        PlayerData player = GameRun.NewPlayer("joiner");

        // Joins happen over frames after login, and activity 3 is the last one waited for. Once it
        // has a join time, every server activity should have one too.
        Assert.True(PlayerLoop.StepUntil(() => player.FindActivity(3) != null && player.FindActivity(3).joinTime != 0, 300));
        Assert.Equal(new List<int> { 1, 2, 3 }, player.DoingActivityList());
        Assert.Equal(new List<int> { 201, 202 }, player.FindActivity(2).rewardGroup.ConvertAll(o => o.ID));
        Assert.All(ServerUser().activitys, o => Assert.NotEqual(0, o.joinTime));

        // Reward 201 asks for 60 of online time (record type 6); without that record it is refused.
        Assert.Equal(new ArrayList { 3 }, GameRun.Call(cb => UILogic.Instance.Request_ActivityReward(2, 201, cb)));
        // The server's record list is edited directly to meet the 60 online-time condition.
        ServerUser().records.Add(new RecordData { type = 6, T = 60 });
        Assert.Equal(new ArrayList { 0, 2, 201, true }, GameRun.Call(cb => UILogic.Instance.Request_ActivityReward(2, 201, cb)));
        Assert.Equal(10, player.PropAmount(1));
        Assert.Equal(new List<int> { 201 }, player.FindActivity(2).rewardedIDs);
        Assert.NotEqual(0, ServerUser().activitys.Find(o => o.ID == 2).rewardGroup[0].complete);

        // An activity that the unlock makes (before a join reply replaces it) takes a claim too.
        PlayerData unjoined = new PlayerData();
        unjoined.NewActivity(2);
        // The reward is claimed on a PlayerData that has no server, so only the client-side
        // bookkeeping is tested.
        unjoined.ActivityReward(2, 201);
        Assert.Equal(new List<int> { 201 }, unjoined.FindActivity(2).rewardedIDs);

        // Completion is refused while the activity runs, and taken once its end time has passed.
        Assert.Equal(new ArrayList { 3 }, GameRun.Call(cb => UILogic.Instance.Request_ActivityComplete(2, cb)));
        try
        {
            // This puts Tools.Now at about ticker 2000000001, past the activity's end time.
            MoveClock(2000000001 - Tools.GetIntTime(DateTime.Now));
            Assert.Equal(new ArrayList { 0 }, GameRun.Call(cb => UILogic.Instance.Request_ActivityComplete(2, cb)));
            Assert.NotEqual(0, ServerUser().activitys.Find(o => o.ID == 2).done);
        }
        finally
        {
            // Restoring the offset in finally keeps a failed assertion from leaving the clock
            // shifted for other tests.
            MoveClock(0);
        }
    }

    [Fact]
    public void ActivityRewardIsBoughtAndSigned()
    {
        PlayerData player = GameRun.NewPlayer("signbuyer");
        // Waits for the joins, as the test above does, before buying from activity 3.
        Assert.True(PlayerLoop.StepUntil(() => player.FindActivity(3) != null && player.FindActivity(3).joinTime != 0, 300));
        GameRun.Grant(player, (1, 100));

        // Reward 301 costs 100 diamonds and gives 1000 gold; sign-in reward 101 gives 100 gold.
        Assert.Equal(new ArrayList { 0, 3, 301, true }, GameRun.Call(cb => UILogic.Instance.Request_ActivityRewardBuy(3, 301, cb)));
        // The 100 diamonds granted are spent, leaving 0 on both sides. The gold then totals 1000
        // from the purchase and 100 from the sign-in.
        Assert.Equal(0, player.PropAmount(1));
        Assert.Equal(0, ServerUser().PropAmount(1));
        Assert.Equal(new ArrayList { 0, 1, 101, true }, GameRun.Call(cb => UILogic.Instance.Request_ActivityRewardSign(1, 101, cb)));
        Assert.Equal(1100, player.PropAmount(2));
        Assert.Equal(1100, ServerUser().PropAmount(2));
    }

    [Fact]
    public void RoyalMissionComesFromTheTimerAndEndsWithItsRewardKeptOverARestart()
    {
        PlayerData player = GameRun.NewPlayer("tasker");
        GameRun.Grant(player, (3501, 1));
        // Panel_Main asks for the counts of the events limited to more than one use when it opens.
        GameRun.Call(cb => UILogic.Instance.Request_LeftAmount(new List<int> { (int)UserAttribute.TimeRoyalMission }, cb));
        GameEvent royal = player.gameEvents.Find(o => o.eventID == (int)UserAttribute.TimeRoyalMission);
        // The royal mission starts with 3 uses.
        Assert.Equal(3, royal.currentAmount);

        // The royal-mission timer asks once its hour is over, with a mission left and a hero in hand.
        try
        {
            MoveClock(royal.timeCost + 5);
            // Only the timer creates the task, so the test steps frames while the clock is
            // shifted.
            Assert.True(PlayerLoop.StepUntil(() => player.taskEvents.Count == 1, 300));
        }
        finally
        {
            MoveClock(0);
        }
        GameEvent task = player.taskEvents[0];
        int id = task.eventID;
        Assert.Equal(1, task.config.type2);
        // Making the task used up one royal mission, and the server stored the task under the same
        // ID.
        Assert.Equal(2, royal.currentAmount);
        Assert.Equal(id, ServerUser().tasks[0].ID);

        Assert.Equal(new ArrayList { 0, id }, GameRun.Call(cb => UILogic.Instance.Request_TaskStart(id, cb)));
        // The server keeps the start ticker in the attribute keyed by the task ID.
        Assert.Equal(ServerUser().attribute[id], task.startTicker);
        // Ending the task before its time has passed is refused with 3.
        Assert.Equal(new ArrayList { 3 }, GameRun.Call(cb => UILogic.Instance.Request_TaskEnd(id, 0, cb)));
        try
        {
            MoveClock(task.timeCost + 5);
            Assert.Equal(new ArrayList { 0, id, true }, GameRun.Call(cb => UILogic.Instance.Request_TaskEnd(id, 0, cb)));
        }
        finally
        {
            MoveClock(0);
        }
        Assert.True(task.finishFlag);
        foreach (int prop in task.config.propReward.Keys)
        {
            // Each reward amount equals the config value, so the player held none of these props
            // before the task.
            Assert.Equal(task.config.propReward[prop], player.PropAmount(prop));
            Assert.Equal(task.config.propReward[prop], ServerUser().PropAmount(prop));
        }

        player = GameRun.Restart("tasker");
        // After the restart the finished task is still the only one, and it is still flagged
        // finished.
        Assert.Equal(id, player.taskEvents.Single().eventID);
        Assert.True(player.taskEvents[0].finishFlag);
    }
}
