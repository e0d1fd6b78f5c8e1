/*
 * Each test starts from the constructor, which walks up from the test binary's folder to the one
 * holding Game.csproj, makes it the working directory, and puts a fresh Manager_Resource and an
 * initialised Manager_Data on the shared Game statics. Tests that read tables call LoadTables
 * first, so every loader has run before any lookup. The asserts pin down reset times for each
 * EventTimeConfig type, the ticker round trip, Integer's unit carries and borrows, table lookups,
 * saving the setting, language lookups and the consistency of the whole table set. Game.Data and
 * Game.Setting are static, so each test relies on the constructor having replaced what an earlier
 * test left there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// Tools' clock, Manager_Data's tables and settings, Integer's units and Manager_Language, run from the
/// repository root so that Resources.Load finds Assets/Resources.
/// </summary>
public class DataTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this setup runs again before each one.
    /// </summary>
    public DataTests()
    {
        string dir = AppContext.BaseDirectory;
        // Climbs one folder at a time from the output folder until it reaches the folder with the
        // project file, so relative resource paths resolve from the repository root.
        while (!File.Exists(Path.Combine(dir, "Game.csproj")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        Directory.SetCurrentDirectory(dir);
        // Fresh managers replace any left on the Game statics by an earlier test; Init runs before
        // any test touches Game.Data.
        Game.Resource = new Manager_Resource();
        Game.Data = new Manager_Data();
        Game.Data.Init();
    }

    static void LoadTables()
    {
        // As Panel_Start runs them: each loader in turn, then ConfigLoaded.
        List<Callback> loaders = Game.Data.LoadConfigAsync();
        // Loaders run synchronously, in list order, and ConfigLoaded is set only after the last
        // one has filled its table.
        for (int i = 0; i < loaders.Count; i++)
        {
            loaders[i]();
        }
        Game.Data.ConfigLoaded = true;
    }

    /// <summary>
    /// Builds a ticker for an hour of a day in the test month through Tools.GetIntTime, so every
    /// expectation uses the same conversion as the code under test; minute defaults to 0.
    /// </summary>
    static int At(int day, int hour, int minute = 0)
    {
        // 2024-01-03 is a Wednesday.
        return Tools.GetIntTime(new DateTime(2024, 1, day, hour, minute, 0));
    }

    [Fact]
    public void NextResetTimeFollowsEachResetType()
    {
        // Type 1 with parameter1 18: from 10:30 the next reset is 18:00 the same day, at exactly
        // 18:00 it is expected one minute later, and from 19:00 it moves to 18:00 the next day.
        EventTimeConfig fixedTime = new EventTimeConfig { type = 1, parameter1 = 18, parameter2 = 1 };
        Assert.Equal(At(3, 18), Tools.NextResetTime(fixedTime, At(3, 10, 30)));
        Assert.Equal(At(3, 18, 1), Tools.NextResetTime(fixedTime, At(3, 18)));
        Assert.Equal(At(4, 18), Tools.NextResetTime(fixedTime, At(3, 19)));

        // Type 2 adds parameter1 seconds to the given time, so 10:30 plus 6000 seconds is
        // expected.
        EventTimeConfig interval = new EventTimeConfig { type = 2, parameter1 = 6000 };
        Assert.Equal(At(3, 10, 30) + 6000, Tools.NextResetTime(interval, At(3, 10, 30)));

        // Type 3 with parameter1 12 and parameter2 2: from 10:30 the next reset is 12:00, from
        // 12:00 it is 14:00, and from 23:00 the next day's 12:00 is expected.
        EventTimeConfig dayInterval = new EventTimeConfig { type = 3, parameter1 = 12, parameter2 = 2 };
        Assert.Equal(At(3, 12), Tools.NextResetTime(dayInterval, At(3, 10, 30)));
        Assert.Equal(At(3, 14), Tools.NextResetTime(dayInterval, At(3, 12)));
        Assert.Equal(At(4, 12), Tools.NextResetTime(dayInterval, At(3, 23)));

        // From Wednesday 10:30 the expected weekly reset is day 8 at 02:00, five days on.
        EventTimeConfig weekly = new EventTimeConfig { type = 5, parameter1 = 1, parameter2 = 2 };
        Assert.Equal(At(8, 2), Tools.NextResetTime(weekly, At(3, 10, 30)));

        // Type 7 picks the next hour in intList: 12 from 10:30, and after the last entry (18) the
        // first entry (9) on the next day.
        EventTimeConfig dayFixed = new EventTimeConfig { type = 7, intList = new List<int> { 9, 12, 15, 18 } };
        Assert.Equal(At(3, 12), Tools.NextResetTime(dayFixed, At(3, 10, 30)));
        Assert.Equal(At(4, 9), Tools.NextResetTime(dayFixed, At(3, 18, 30)));
    }

    [Fact]
    public void TickerRoundTripsThroughGetTime()
    {
        // Seconds are set on purpose, so the round trip must keep whole-second precision; a ticker
        // of 0 must come back as 0.
        DateTime time = new DateTime(2024, 5, 31, 23, 59, 59);
        Assert.Equal(time, Tools.GetTime(Tools.GetIntTime(time).ToString()));
        Assert.Equal(0, Tools.GetIntTime(Tools.GetTime("0")));
    }

    [Fact]
    public void IntegerCountsThroughItsUnits()
    {
        // 500 plus 600 in the lower part gives 1100, which carries one into K, so 1K500 + 600 is
        // expected to read 2K100.
        Integer a = new Integer("1K500");
        a.Add(new Integer(600));
        Assert.Equal("2K100", a.value);

        // The parsed string is expected to land on unit index 31 and to be normalised to the value
        // below.
        Integer b = new Integer("2aa5");
        Assert.Equal(31, b.unitOfMeasurement);
        Assert.Equal("2aa0z", b.value);

        // A borrow runs on through the empty middle unit; a fraction of the top unit goes to the one below.
        Integer c = new Integer(1000000);
        c.Sub(new Integer(1));
        Assert.Equal(new Integer(999999).value, c.value);
        // 2.5 in unit 1 is expected to equal 2500, so the half of the top unit moves into the unit
        // below as 500.
        Assert.Equal(new Integer(2500).value, new Integer(2.5f, 1).value);
    }

    [Fact]
    public void LookupsHitAndMiss()
    {
        // Lookups read the tables the loaders fill, so they run first.
        LoadTables();
        Assert.Equal((int)PropType.Gold, Game.Data.GetPropConfig(2).type);
        // An ID with no row gives null rather than throwing; likewise event 905 has no charge row,
        // and artifact 3201 has a level 3 row but no level 4.
        Assert.Null(Game.Data.GetPropConfig(0));
        Assert.Null(Game.Data.GetChargeConfigByEventID(905));
        Assert.NotNull(Game.Data.GetArtifactUpgradeConfig(3201, 3));
        Assert.Null(Game.Data.GetArtifactUpgradeConfig(3201, 4));
    }

    [Fact]
    public void GameSettingIsSavedAndLoaded()
    {
        // After saving, Game.Setting is replaced with a blank one, so the asserts can pass only
        // through LoadGameSetting reading the file back.
        Game.Setting = new GameSetting { account = "tester", serverID = 3, musicVolume = 0.5f, language = 4 };
        Game.Data.SaveGameSetting();
        Game.Setting = new GameSetting();
        Game.Data.LoadGameSetting();
        // The saved file is removed before the asserts, so a failing assert does not leave it
        // behind for later runs.
        File.Delete(Path.Combine(UnityEngine.Application.persistentDataPath, "GameSetting.xml"));

        Assert.Equal("tester", Game.Setting.account);
        Assert.Equal(3, Game.Setting.serverID);
        Assert.Equal(0.5f, Game.Setting.musicVolume);
        Assert.Equal(4, Game.Setting.language);
    }

    [Fact]
    public void ConvertTextFillsValuesAndBreaksLines()
    {
        // A separate Manager_Language, not the one on Game; StringLoadValue fills "3" into the
        // template that ConvertText returns, and an unknown key comes back unchanged.
        Manager_Language language = new Manager_Language();
        language.InitLanguage(LanguageType.SimplifiedChinese);
        Assert.Equal("3天前", language.StringLoadValue(language.ConvertText("TianQian"), new List<string> { "3" }));
        Assert.Equal("密码长度需为6-16位\n请重新输入", language.ConvertText("MiMaChangDuXianZhi"));
        Assert.Equal("NoSuchKey", language.ConvertText("NoSuchKey"));

        // A later switch, as the setting screen makes it, reads the full table.
        language.InitLanguage(LanguageType.TraditionnalChinese);
        // After the switch the language suffix is expected to be TW.
        Assert.Equal("TW", language.languageEnd);
        Assert.Equal("進入遊戲", language.ConvertText("JinRuYouXi"));
    }

    [Fact]
    public void EveryTableLoadsAsPanelStartRunsThem()
    {
        // Every table must load before the events below can find their configs.
        LoadTables();

        // The events PlayerData.LoadData starts, each with its time and count configs.
        foreach (int id in new[] { 110, 111, 113, 112, 103, 104, 114, 115, 120, 117, 118, 116, 102, 105, 107, 124, 132, 130, 127, 108 })
        {
            // Each event is built from its id and given a fixed 10:00 through TimeCost, which must
            // leave its config filled.
            GameEvent gameEvent = new GameEvent(id);
            gameEvent.TimeCost(At(3, 10));
            Assert.NotNull(gameEvent.config);
        }
        GameEvent physical = new GameEvent(102);
        physical.TimeCost(At(3, 10));
        // Event 102 is expected to report a time cost of 600.
        Assert.Equal(600, physical.timeCost);

        // Goods and equipment of the two production slots, one reward each.
        Assert.Equal(3, Game.Data.GetEventConfigs(93).Count);
        Assert.Equal(15, Game.Data.GetEventConfigs(94).Count);
        Assert.All(Game.Data.GetEventConfigs(94), o => Assert.Single(o.propReward));

        // A sign-in row for every day of every month, with one full-attendance reward.
        for (int month = 1; month <= 12; month++)
        {
            List<SignRewardConfig> signs = Game.Data.GetSignRewardConfigs(new DateTime(2023, month, 1));
            // The test year is not a leap year, so DateTime.DaysInMonth gives 28 rows for
            // February.
            Assert.Equal(DateTime.DaysInMonth(2023, month), signs.Count);
            // Exactly one row per month lists that month in mouth and carries a non-empty
            // extraReward.
            Assert.Single(signs.FindAll(o => o.mouth.Contains(month) && o.extraReward.Count > 0));
            Assert.NotNull(signs[0].reward.config);
        }

        foreach (int type in new[] { 23, 24, 25 })
        {
            // Every prop of types 23, 24 and 25 must have an unlock cost keyed by its own ID.
            Assert.All(Game.Data.GetPropConfigs(type), o => Assert.NotNull(Game.Data.GetUnlockCostByFromID(o.ID)));
        }
        Assert.Equal(3501, Game.Data.GetHeroConfigByPiece(2501).ID);
        Assert.Equal(Game.Data.GetPropConfigs((int)PropType.FengLu)[0].ID, Game.Data.GetOfficePosition(0));
        Assert.Equal(new List<int> { 13, 14 }, Game.Data.MarchBeforeTargetMarch(4, 15));
        Assert.Equal(new List<int> { 1, 2 }, Game.Data.PositionWithTargetRoundAndMarch(1, Game.Data.MarchInRound(2, 1)));
        for (int id = 9; id <= 12; id++)
        {
            // IDs 9 through 12 are each expected to give an added value of 10 for the argument 1.
            Assert.Equal(10, Game.Data.GetWZXCAttributeConfigAddValue(id, 1));
        }
        // Masking swaps each character of the matched word for an asterisk and keeps the trailing
        // digit.
        Assert.Equal("****1", Game.Data.GetMaskString("fuck1"));
        Assert.Single(Game.Data.GetGuideConfig(1));
    }
}
