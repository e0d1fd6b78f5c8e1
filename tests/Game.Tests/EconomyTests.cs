/*
 * Each test starts a fresh game through GameRun.NewPlayer, which works in a new temp folder with a
 * local server and a registered account that has entered the Game scene, then sends requests as
 * the screens do. Results are checked on both sides: the client's PlayerData and the server's
 * UserData, reached through the User property. GameRun.Call waits for the callback and gives its
 * values, whose first entry is 0 on success; 2, 3 and 6 appear below when a request is refused.
 * PassTime moves the shared game clock forward and PlayerLoop.Step or StepUntil runs frames so
 * timers fire, while Dispose puts the clock back to the machine's time after every test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The city economy on the local server, each job sent as its screen sends it: production, orders,
/// exploring, stamina, salary, sign-in, shop, lottery and exchange code.
/// </summary>
public class EconomyTests : IDisposable
{
    static UserData User
    {
        // The server-side record for this device in the local server's user pool, read after a
        // request to check that the server agrees with the client.
        get { return Main.Instance.serverLogic.UserPool[Main.Instance.deviceID]; }
    }

    static GameEvent Event(PlayerData player, int eventID)
    {
        // First event in the player's list with this id, or null if there is none.
        return player.gameEvents.Find(o => o.eventID == eventID);
    }

    /// <summary>Moves the game clock (Tools.Now, read by the client and the local server alike).</summary>
    static void PassTime(int seconds)
    {
        // TimeDiffer is given a ticker that many seconds past the current game time; each call
        // starts from Tools.Now, so calls add up.
        Tools.TimeDiffer((Tools.GetIntTime(Tools.Now()) + seconds).ToString());
    }

    public void Dispose()
    {
        // xUnit calls Dispose after every test; this resets the shared clock so one test's
        // PassTime does not shift the next test's times.
        Tools.TimeDiffer(Tools.GetIntTime(DateTime.Now).ToString());
    }

    [Fact]
    public void ProductionFillsTheSlotThenRewardsNormalAndFast()
    {
        PlayerData player = GameRun.NewPlayer("maker");
        // Soldiers are hired first; once production starts below, the assertion expects prop 7 to
        // be back at 0.
        GameRun.Call(cb => UILogic.Instance.Request_SoldierEmploye(117, cb));

        // Starting production of 220 fills slot 93 with that key, and the server's attribute 220
        // holds the same start ticker as the client.
        Assert.Equal(new ArrayList { 0, 220, false }, GameRun.Call(cb => UILogic.Instance.Request_PropCreate(220, cb)));
        Assert.Equal(220, Event(player, 93).keyID);
        Assert.Equal(User.attribute[220], Event(player, 93).startTicker);
        Assert.Equal(0, player.PropAmount(7));

        // Claiming with 1 clears the slot's start, gives 100 of prop 2, zeroes attribute 93 and
        // removes attribute 220 on the server.
        Assert.Equal(new ArrayList { 0, 93, 0, true }, GameRun.Call(cb => UILogic.Instance.Request_PropReward(93, 1, cb)));
        Assert.Equal(0, Event(player, 93).startTicker);
        Assert.Equal(100, player.PropAmount(2));
        Assert.Equal(0, User.attribute[93]);
        Assert.False(User.attribute.ContainsKey(220));

        GameRun.Call(cb => UILogic.Instance.Request_PropCreate(221, cb));
        Assert.Equal(221, User.attribute[93]);
        // The second claim passes 0 instead of 1 and adds another 100, so the total is 200.
        Assert.Equal(new ArrayList { 0, 93, 0, true }, GameRun.Call(cb => UILogic.Instance.Request_PropReward(93, 0, cb)));
        Assert.Equal(200, player.PropAmount(2));
    }

    [Fact]
    public void OrdersRunPolicyProceedingAndSoldiers()
    {
        PlayerData player = GameRun.NewPlayer("ruler");

        // Starting an order replies only with the status; ending it gives 100 of prop 2.
        Assert.Equal(new ArrayList { 0 }, GameRun.Call(cb => UILogic.Instance.Request_CommandStart(200, cb)));
        Assert.Equal(200, Event(player, 91).keyID);
        Assert.NotEqual(0, Event(player, 91).startTicker);
        Assert.Equal(new ArrayList { 0, 200, true }, GameRun.Call(cb => UILogic.Instance.Request_CommandEnd(200, cb)));
        Assert.Equal(0, Event(player, 91).startTicker);
        Assert.Equal(100, player.PropAmount(2));

        // The remaining proceeding count is read first so the step down by one can be checked;
        // gold then stands at 200 on both sides.
        int left = Event(player, 114).currentAmount;
        Assert.Equal(new ArrayList { 0, 114, true }, GameRun.Call(cb => UILogic.Instance.Request_ProceedingEnd((int)UserAttribute.TimeProceeding, cb)));
        Assert.Equal(left - 1, Event(player, 114).currentAmount);
        Assert.Equal(200, player.PropAmount(2));
        Assert.Equal(200, User.PropAmount(2));

        Assert.Equal(new ArrayList { 0, 117, true }, GameRun.Call(cb => UILogic.Instance.Request_SoldierEmploye((int)EventID.USER_SOLDIER, cb)));
        Assert.Equal(new ArrayList { 0, 118, true }, GameRun.Call(cb => UILogic.Instance.Request_SoldierTraining((int)EventID.TRAIN_SOLDIER, cb)));
        // The training start ticker is kept in attribute 118 on the server, matching the client's
        // event.
        Assert.Equal(User.attribute[118], Event(player, 118).startTicker);
        Assert.Equal(20, player.PropAmount(7));
        // Hiring again is refused with 6.
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_SoldierEmploye((int)EventID.USER_SOLDIER, cb)));
    }

    [Fact]
    public void ExploringStartsThenEndsOnce()
    {
        PlayerData player = GameRun.NewPlayer("scout");

        // The exploring start is kept in server attribute 115 and must be non-zero.
        Assert.Equal(new ArrayList { 0, 115 }, GameRun.Call(cb => UILogic.Instance.Request_DiscoverStart(115, cb)));
        Assert.Equal(User.attribute[115], Event(player, 115).startTicker);
        Assert.NotEqual(0, Event(player, 115).startTicker);

        Assert.Equal(new ArrayList { 0, 115, true }, GameRun.Call(cb => UILogic.Instance.Request_DiscoverEnd(115, 1, cb)));
        Assert.Equal(0, Event(player, 115).startTicker);
        Assert.Equal(100, player.PropAmount(2));
        Assert.Equal(100, User.PropAmount(2));
        // A second end is refused with 6, so exploring rewards only once.
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_DiscoverEnd(115, 0, cb)));
    }

    [Fact]
    public void StaminaTimerRewardsOnlyBelowTheMaximum()
    {
        PlayerData player = GameRun.NewPlayer("runner");
        // A new player starts at 120 stamina (prop 8); 700 seconds and five frames leave it at
        // 120, so at this level the timer gives nothing.
        Assert.Equal(120, player.PropAmount(8));

        PassTime(700);
        PlayerLoop.Step(5);
        Assert.Equal(120, player.PropAmount(8));

        // The stamina replies go on to the main panel, which no scene here holds: the PlayerData change is what arrives.
        GameRun.Send(cb => UILogic.Instance.Request_PhysicalEventStart(110, cb), () => player.PropAmount(8) == 90);
        // Spending 30 stamina starts the timer event 102, whose start the server keeps in
        // attribute 102.
        Assert.Equal(User.attribute[102], Event(player, 102).startTicker);

        PassTime(605);
        // 605 seconds later the timer adds one point, 90 to 91; attribute 4 on the server holds
        // the same stamina and the timer's start is updated on both sides.
        Assert.True(PlayerLoop.StepUntil(() => player.PropAmount(8) == 91, 100));
        Assert.Equal(91, User.attribute[4]);
        Assert.Equal(User.attribute[102], Event(player, 102).startTicker);
    }

    [Fact]
    public void PhysicalBuyAddsStamina()
    {
        PlayerData player = GameRun.NewPlayer("buyer");
        int left = Event(player, 105).currentAmount;

        // The buy raises stamina from 120 to 180 and uses one of event 105's remaining counts.
        GameRun.Send(cb => UILogic.Instance.Request_PhysicalBuy(cb), () => player.PropAmount(8) == 180);

        Assert.Equal(180, User.attribute[4]);
        Assert.Equal(left - 1, Event(player, 105).currentAmount);
    }

    [Fact]
    public void PhysicalEventSpendsStaminaAndRewardsOnlyAfterItsTime()
    {
        PlayerData player = GameRun.NewPlayer("hunter");

        // Event 110 costs 30 stamina, 120 to 90, mirrored in attributes 4 and 110 on the server.
        GameRun.Send(cb => UILogic.Instance.Request_PhysicalEventStart(110, cb), () => player.PropAmount(8) == 90);
        Assert.Equal(90, User.attribute[4]);
        Assert.Equal(90, User.PropAmount(8));
        Assert.Equal(User.attribute[110], Event(player, 110).startTicker);

        // Ending before the event's time is refused with 3, and the start ticker stays set.
        Assert.Equal(new ArrayList { 3 }, GameRun.Call(cb => UILogic.Instance.Request_PhysicalEventEnd(110, 0, cb)));
        Assert.NotEqual(0, Event(player, 110).startTicker);

        PassTime(6);
        int exp = player.wzxcAttribute.Find(o => o.propID == 11).exp;
        // After 6 seconds the end succeeds, adds 50 exp to the attribute with propID 11, and the
        // server's attribute 42 reads 50.
        Assert.Equal(new ArrayList { 0, 110, 0, null, true }, GameRun.Call(cb => UILogic.Instance.Request_PhysicalEventEnd(110, 0, cb)));
        Assert.Equal(0, Event(player, 110).startTicker);
        Assert.Equal(exp + 50, player.wzxcAttribute.Find(o => o.propID == 11).exp);
        Assert.Equal(50, User.attribute[42]);
    }

    [Fact]
    public void SalaryGivesItsRewardOnceADay()
    {
        PlayerData player = GameRun.NewPlayer("clerk");

        // The reply refreshes the main panel after its PlayerData work (no scene holds it here).
        GameRun.Send(cb => UILogic.Instance.Request_SalaryReward(107, cb), () => player.PropAmount(2) == 200);
        // The salary start is kept in attribute 107; a second request the same day is refused with
        // 6 and gold stays at 200.
        Assert.NotEqual(0, User.attribute[107]);
        Assert.Equal(User.attribute[107], Event(player, 107).startTicker);
        Assert.Equal(200, User.PropAmount(2));
        Assert.Equal(new ArrayList { 6 }, GameRun.Call(cb => UILogic.Instance.Request_SalaryReward(107, cb)));
        Assert.Equal(200, player.PropAmount(2));
    }

    [Fact]
    public void ProceedingCountRefillsOnceItsRefreshTimeHasPassed()
    {
        PlayerData player = GameRun.NewPlayer("official");
        GameEvent proceeding = Event(player, 114);
        // A new player has no proceedings left; the clock is moved to 5 seconds past refreshTime
        // so the refill falls due on the next frames.
        Assert.Equal(0, proceeding.currentAmount);

        PassTime(proceeding.refreshTime - Tools.GetIntTime(Tools.Now()) + 5);
        Assert.True(PlayerLoop.StepUntil(() => proceeding.currentAmount == 3, 300));
    }

    [Fact]
    public void RelocationSetsTheTalentsForItsCostAndARestartKeepsThem()
    {
        PlayerData player = GameRun.NewPlayer("mover");
        // Relocating with talents 1, 3 and 4 is refused with 3 while the player has no prop 1.
        Assert.Equal(new ArrayList { 3 }, GameRun.Call(cb => UILogic.Instance.Request_TerrianChange(new List<int> { 1, 3, 4 }, cb)));

        // Grant puts 100 of prop 1 on both server and client, which the relocation then spends in
        // full.
        GameRun.Grant(player, (1, 100));
        Assert.Equal(0, GameRun.Call(cb => UILogic.Instance.Request_TerrianChange(new List<int> { 1, 3, 4 }, cb))[0]);
        // The chosen talents 1, 3 and 4 come back as 21, 23 and 24, and Restart reads the same
        // list back from the saved user.
        Assert.Equal(new List<int> { 21, 23, 24 }, player.terrians);
        Assert.Equal(0, player.PropAmount(1));
        Assert.Equal(0, User.PropAmount(1));

        Assert.Equal(new List<int> { 21, 23, 24 }, GameRun.Restart("mover").terrians);
    }

    [Fact]
    public void SignInGivesTheDayOfTheMonthAndTheExtraRewardAndARestartKeepsThem()
    {
        PlayerData player = GameRun.NewPlayer("signer");
        List<SignRewardConfig> month = Game.Data.GetSignRewardConfigs(Tools.Now());
        // The last row of this month with an extra reward; its days value is echoed in the reply.
        SignRewardConfig extra = month.FindLast(o => o.mouth.Contains(Tools.Now().Month) && o.extraReward.Count > 0);

        // The first sign-in uses day signDays + 1 with type 1, gives the first row's reward and
        // records its time in attribute 132.
        Assert.Equal(new ArrayList { 0, 1, 1, true }, GameRun.Call(cb => UILogic.Instance.Request_SignReward(player.signDays + 1, 1, cb)));
        Assert.Equal(1, player.signDays);
        Assert.Equal(User.attribute[132], Event(player, 132).startTicker);
        Assert.Equal(month[0].reward.amount, player.PropAmount(month[0].reward.ID));

        // Type 2 claims the extra reward and sets signMouth to 1; the prop amount is read before
        // the restart so it can be compared after.
        Assert.Equal(new ArrayList { 0, extra.days, 2, true }, GameRun.Call(cb => UILogic.Instance.Request_SignReward(extra.days, 2, cb)));
        Assert.Equal(1, player.signMouth);
        int amount = player.PropAmount(month[0].reward.ID);

        player = GameRun.Restart("signer");
        Assert.Equal(1, player.signDays);
        Assert.Equal(1, player.signMouth);
        Assert.Equal(amount, player.PropAmount(month[0].reward.ID));
    }

    [Fact]
    public void ShopSellsAPlainItem()
    {
        PlayerData player = GameRun.NewPlayer("shopper");

        // Event 905 has no charge row, so this is a plain purchase, and it adds 1000 of prop 2 on
        // both sides.
        Assert.Equal(new ArrayList { 0, 905, true }, GameRun.Call(cb => UILogic.Instance.Request_ShopBuy(905, cb)));
        Assert.Equal(1000, player.PropAmount(2));
        Assert.Equal(1000, User.PropAmount(2));
    }

    [Fact]
    public void LotteryFreeAndBuyDrawLotteryProps()
    {
        PlayerData player = GameRun.NewPlayer("gambler");
        // Free draws are expected among type 25 props; paid draws may give any prop of types 25,
        // 24 or 23.
        List<int> pieces = Game.Data.GetPropConfigs(25).ConvertAll(o => o.ID);
        List<int> lottery = new List<int>(pieces);
        lottery.AddRange(Game.Data.GetPropConfigs(24).ConvertAll(o => o.ID));
        lottery.AddRange(Game.Data.GetPropConfigs(23).ConvertAll(o => o.ID));

        Assert.Equal(new ArrayList { 0, 0, true }, GameRun.Call(cb => UILogic.Instance.Request_LotteryFree(cb)));
        Assert.Equal(User.attribute[116], Event(player, 116).startTicker);
        // LastReward may hold other props too, so paid draws are counted only among the lottery
        // IDs.
        Assert.Single(player.LastReward());
        Assert.Contains(player.LastReward()[0].propID, pieces);

        Assert.Equal(new ArrayList { 0, 1, true }, GameRun.Call(cb => UILogic.Instance.Request_LotteryBuy(1, cb)));
        Assert.Single(player.LastReward().FindAll(o => lottery.Contains(o.propID)));
        Assert.Equal(new ArrayList { 0, 10, true }, GameRun.Call(cb => UILogic.Instance.Request_LotteryBuy(10, cb)));
        Assert.Equal(10, player.LastReward().FindAll(o => lottery.Contains(o.propID)).Count);
    }

    [Fact]
    public void LotteryDrawsReachTheLastProp()
    {
        PlayerData player = GameRun.NewPlayer("lucky");
        List<int> free = new List<int>();

        // The draw counts are large enough that the third type 25 prop and the first type 23 prop
        // are expected to come up.
        for (int i = 0; i < 30; i++)
        {
            GameRun.Call(cb => UILogic.Instance.Request_LotteryFree(cb));
            free.Add(player.LastReward()[0].propID);
        }
        for (int i = 0; i < 10; i++)
        {
            GameRun.Call(cb => UILogic.Instance.Request_LotteryBuy(10, cb));
        }

        Assert.Contains(Game.Data.GetPropConfigs(25)[2].ID, free);
        Assert.True(player.PropAmount(Game.Data.GetPropConfigs(23)[0].ID) > 0);
    }

    [Fact]
    public void ExchangeCodeIsUnknownToTheLocalServer()
    {
        GameRun.NewPlayer("coder");

        // The local server has no code list, so any code is refused with 2.
        Assert.Equal(new ArrayList { 2 }, GameRun.Call(cb => UILogic.Instance.Request_ExchangeCode("GIFT2026", cb)));
    }
}
