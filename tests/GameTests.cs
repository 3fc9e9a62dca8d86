/*
 * Drives the game scene end to end. Each test loads it with Program.Load, either on empty
 * PlayerPrefs or after StartWith writes a save file. The test then acts through waits, direct menu
 * calls or engine messages. Finally it checks PlayerPrefs, UI text and which decoration objects
 * are active. The constructor and Dispose clear PlayerPrefs so no test sees another's save. The
 * assembly attribute in RulesTests turns off parallel runs, which these tests need because they
 * share PlayerPrefs and the PlayerPrefs.txt file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene's jobs, through the example's scene builder and the stand-in's frames. Each test
/// starts from empty PlayerPrefs and deletes the file it leaves.
/// </summary>
public class GameTests : IDisposable
{
    public GameTests() { PlayerPrefs.DeleteAll(); }
    public void Dispose() { PlayerPrefs.DeleteAll(); }

    private static GameScene Start() { return (GameScene)Program.Load("game"); }

    /// <summary>Writes a save as a user does, "key=value" pairs split by spaces, then starts.</summary>
    private static GameScene StartWith(string save, double hoursAway)
    {
        // FirstTime=1 marks an earlier start. LastPlayTime is set hoursAway back in round-trip
        // format, so the away time seen on load is about hoursAway; for example, 10/60.0 gives
        // roughly 600 s.
        save = "FirstTime=1 LastPlayTime=" + DateTime.Now.AddHours(-hoursAway).ToString("o") + " " + save;
        // Each space becomes a newline, putting every pair on its own line, so saved values must
        // not contain spaces.
        File.WriteAllText("PlayerPrefs.txt", save.Replace(' ', '\n'));
        return Start();
    }

    /// <summary>
    /// The index is zero-based, so index 10 is the item whose save keys end in 11.
    /// </summary>
    private static T Item<T>(GameObject[] list, int index) { return list[index].GetComponent<T>(); }

    [Fact]
    public void FirstStartKeepsSceneValuesAndAutoSavesWithIndicator()
    {
        GameScene game = Start();
        // A first start writes FirstTime at once, but there is no Brains key yet and the first
        // harvest item keeps its scene cost of 15.
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));
        Assert.False(PlayerPrefs.HasKey("Brains"));
        Assert.Equal(15f, Item<ItemManager>(game.Idle.HarvestUpgrade, 0).cost);

        // At 30 s the auto-save runs and shows its indicator, and 2.5 s later the indicator is
        // hidden again.
        Program.Wait(30);
        Assert.True(game.Idle.SavingPorgress.GetBool("Show"));
        // 3600 s is the cap with no GeneralUpgrade04 levels; a later test with level 5 expects
        // 5400.
        Assert.Equal(3600, game.Idle.MaxIdleTime);
        Program.Wait(2.5f);
        Assert.False(game.Idle.SavingPorgress.GetBool("Show"));

        game.Tap.Gold = 5;
        // Gold set after the first auto-save reaches the Brains key only at the next 30 s save.
        Program.Wait(30);
        Assert.Equal(5f, PlayerPrefs.GetFloat("Brains"));
    }

    [Fact]
    public void QuitSavesTheWholeStateBeforeOnSave()
    {
        GameScene game = Start();
        game.Tap.Gold = 123;
        game.Tap.TapCountDownForHell = 9;
        Item<ItemManager>(game.Idle.HarvestUpgrade, 10).count = 4;
        Item<ItemManager>(game.Idle.HarvestUpgrade, 10).cost = 77;
        Item<UpgradeTap>(game.Idle.ZombieUpgrade, 6).count = 2;
        Item<GeneralUpdater>(game.Idle.GeneralUpgrade, 3).cost = 4500;
        // Records the stored cost when OnSave fires, which proves the values are written before
        // the event is raised.
        float lastCostAtOnSave = -1;
        IdleEngine._Save onSave = () => lastCostAtOnSave = PlayerPrefs.GetFloat("GeneralUpgrade04Cost");
        // OnSave is static, so the handler is removed in finally; otherwise it would keep firing
        // in later tests.
        IdleEngine.OnSave += onSave;
        try { Engine.SendMessage("OnApplicationQuit"); }
        finally { IdleEngine.OnSave -= onSave; }

        Assert.Equal(4500f, lastCostAtOnSave);
        Assert.Equal(123f, PlayerPrefs.GetFloat("Brains"));
        Assert.Equal(9f, PlayerPrefs.GetFloat("HellTapCount"));
        // Save keys are one-based and two digits wide. Harvest index 10 saves as HarvestUpgrade11,
        // zombie index 6 as ZombieUpgrade07, and general index 3's cost as GeneralUpgrade04Cost.
        Assert.Equal(4, PlayerPrefs.GetInt("HarvestUpgrade11"));
        Assert.Equal(77f, PlayerPrefs.GetFloat("HarvestUpgrade11Cost"));
        Assert.Equal(2, PlayerPrefs.GetInt("ZombieUpgrade07"));
        Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("LastPlayTime")) < TimeSpan.FromMinutes(1));
    }

    [Fact]
    public void LaterStartRaisesOnLoadFirstThenRestoresValuesAndDecorations()
    {
        float goldAtOnLoad = -1;
        // Reads gold when OnLoad fires; the later check for 0 shows that OnLoad runs before Brains
        // is restored.
        IdleEngine._Load onLoad = () => goldAtOnLoad = GameObject.Find("TapButton").GetComponent<TapButton>().Gold;
        IdleEngine.OnLoad += onLoad;
        GameScene game;
        try
        {
            // HarvestUpgrade02Cost=120 replaces that item's cost, while index 2, with no saved
            // Cost key, is expected at 500.
            game = StartWith("Brains=250 HellTapCount=42 HarvestUpgrade01=37 HarvestUpgrade02Cost=120 HarvestUpgrade03=1 "
                + "HarvestUpgrade04=5 HarvestUpgrade05=12 HarvestUpgrade06=1 HarvestUpgrade07=10 HarvestUpgrade08=1 HarvestUpgrade09=1 "
                + "HarvestUpgrade10=1 HarvestUpgrade11=20 ZombieUpgrade01=20 ZombieUpgrade02=3 ZombieUpgrade04=1 ZombieUpgrade05=1 "
                + "ZombieUpgrade07=1 GeneralUpgrade02=20 GeneralUpgrade03=10 GeneralUpgrade04=5", 0);
        }
        finally { IdleEngine.OnLoad -= onLoad; }
        IdleEngine idle = game.Idle;

        Assert.Equal(0f, goldAtOnLoad);
        Assert.Equal(250f, game.Tap.Gold);
        // HellTapCount restores the hell slider to 42.
        Assert.Equal(42f, idle.HellSlider.value);
        Assert.Equal(120f, Item<ItemManager>(idle.HarvestUpgrade, 1).cost);
        Assert.Equal(500f, Item<ItemManager>(idle.HarvestUpgrade, 2).cost);
        Assert.Equal(20, Item<UpgradeTap>(idle.ZombieUpgrade, 0).count);
        // None of these values is saved directly; each is expected from the restored upgrade
        // levels in this save.
        Assert.Equal(400f, game.Tap.HellSliderMaxValue);
        Assert.Equal(6f, game.Tap.HellGotLooseDuration, 4);
        Assert.Equal(5400, idle.MaxIdleTime);
        Assert.Equal(45f, game.GoldPerSec.DeleveryPeriod);
        Assert.True(game.GoldPerSec.StartDelivery);
        Assert.Equal(60f, game.GoldPerSec.TombstoneCoolPeriod);

        // With this save the scene should contain 36 yellow trunk-light clones and one red one,
        // and the tree base should be scaled to 1.2.
        Assert.Equal(36, Engine.Objects.Count(o => o.name == "Prefabs/YellowTreeTrunkLight(Clone)"));
        Assert.Equal(1, Engine.Objects.Count(o => o.name == "Prefabs/RedTreeTrunkLight(Clone)"));
        Assert.Equal(1.2f, idle.TreeBase.transform.localScale.x, 4);
        Assert.Equal(0.262f, idle.DevlishLeftHand.GetComponent<TrailRenderer>().time, 4);
        // These are the decorations expected visible and hidden at these levels; each assert
        // passes the object's name, so a failure identifies the object.
        GameObject[] on = { idle.TreeBase, idle.DevlishLeftHand, idle.Fence[0], idle.HellPortal, idle.CrawlingBrain[1], idle.ZArcReactor,
            idle.Pumkin, idle.Fireflies, idle.TwinZombie[2], idle.ZombieCrown, idle.RightFootGlow, idle.HunterStick };
        GameObject[] off = { idle.ZombieLamp[0], idle.Fence[1], idle.CrawlingBrain[2], idle.DevineRightHand, idle.LeftFootGlow };
        Assert.All(on, o => Assert.True(o.activeSelf, o.name));
        Assert.All(off, o => Assert.False(o.activeSelf, o.name));
    }

    [Theory]
    [InlineData(24, 1)]
    [InlineData(25, 2)]
    [InlineData(50, 3)]
    public void LampsUnlockByLevel(int level, int lamps)
    {
        // With only HarvestUpgrade02 saved, level 24 shows one lamp, 25 shows two and 50 shows
        // three.
        GameScene game = StartWith("HarvestUpgrade02=" + level, 0);
        Assert.Equal(lamps, game.Idle.ZombieLamp.Count(o => o.activeSelf));
    }

    [Fact]
    public void AwayEarningsAreShownOnTheIdlePanel()
    {
        // Ten minutes away gives 600 s, and the 9.00K total is 15 brains per second. The cap text
        // shows the base 3600 s as 1.0 hour.
        GameScene game = StartWith("HarvestUpgrade02=10 FinalRessurectionMultiplier=1.5", 10 / 60.0);
        Assert.True(game.Idle.IdlePanel.activeSelf);
        // Zero decimal places absorb the clock moving between writing the save and loading it.
        Assert.Equal(600f, game.Idle.TotalSec, 0);
        Assert.Equal("10 Minutes & 0 Seconds ", game.Idle.AwayTimeText.text);
        Assert.Equal("9.00K Brains", game.Idle.AwayBrainsText.text);
        Assert.Equal("[Max Away Time: 1.0 Hour(s)]", game.Idle.MaximumAwayTime.text);
    }

    [Fact]
    public void AwayTimeIsCappedAndNothingEarnedKeepsThePanelHidden()
    {
        // Two hours away with GeneralUpgrade04=5 is cut to the 5400 s cap, which is shown as 1 h
        // 30 min.
        GameScene game = StartWith("HarvestUpgrade01=1 GeneralUpgrade04=5", 2);
        Assert.Equal(5400f, game.Idle.TotalSec);
        Assert.Equal("1 Hours & 30 Minutes & 0 Seconds ", game.Idle.AwayTimeText.text);

        // A save with gold but no producing levels earns nothing while away, so the idle panel
        // stays hidden even after two hours.
        game = StartWith("Brains=10", 2);
        Assert.False(game.Idle.IdlePanel.activeSelf);
    }

    [Fact]
    public void EachMenuButtonTogglesItsPanelAndClosesTheOthers()
    {
        GameScene game = Start();
        string[] buttons = { "MenuPanelBrainHarvesting", "MenuPanelZombieUpgrade", "MenuButtonOptions", "MenuButtonGeneralUpgrades" };
        for (int i = 0; i < 4; i++)
        {
            // Buttons are invoked by name through reflection, in the same order as Idle.Menus.
            // Opening the next panel first proves that pressing button i closes it; pressing i
            // again closes its own panel, leaving all four shut.
            typeof(MenuController).GetMethod(buttons[(i + 1) % 4]).Invoke(game.Menu, null);
            typeof(MenuController).GetMethod(buttons[i]).Invoke(game.Menu, null);
            Assert.Equal(new[] { i }, Enumerable.Range(0, 4).Where(p => game.Idle.Menus[p].activeSelf));
            typeof(MenuController).GetMethod(buttons[i]).Invoke(game.Menu, null);
            Assert.DoesNotContain(game.Idle.Menus, p => p.activeSelf);
        }
    }

    [Fact]
    public void CollectingIdleBrainsAddsThemAndClosesThePanels()
    {
        // Half an hour away at HarvestUpgrade02 level 1 gives a nonzero away total to collect.
        GameScene game = StartWith("Brains=100 HarvestUpgrade02=1", 0.5);
        game.Menu.MenuPanelBrainHarvesting();
        // Collecting from the idle panel adds TotalAwayBrains to the starting 100 and closes both
        // the idle panel and the open menu.
        game.Menu.MenuPanelIdle();
        Assert.Equal(100f + game.Idle.TotalAwayBrains, game.Tap.Gold);
        Assert.False(game.Idle.IdlePanel.activeSelf);
        Assert.DoesNotContain(game.Idle.Menus, p => p.activeSelf);
    }

    [Fact]
    public void StartShowsResurrectionCountAndMultiplier()
    {
        GameScene game = Start();
        // With no save, the count is 0 and the multiplier is 1, printed with four decimals.
        Assert.Equal("0", game.Menu.RessurectionCount.text);
        Assert.Equal("Current Multiplier = 1.0000", game.Menu.CurrentMultiplier.text);

        game = StartWith("ResCount=3 FinalRessurectionMultiplier=1.25", 0);
        Assert.Equal("3", game.Menu.RessurectionCount.text);
        Assert.Equal("Current Multiplier = 1.2500", game.Menu.CurrentMultiplier.text);
    }

    [Fact]
    public void ResurrectionPanelShowsTheGainAndHidingRestoresTheButtons()
    {
        // On these levels the panel offers 25.00 %, and the accumulated total is 1.1 + 0.25 =
        // 1.3500.
        GameScene game = StartWith("HarvestUpgrade01=100 ZombieUpgrade01=100 GeneralUpgrade01=50 FinalRessurectionMultiplier=1.1", 0);
        Vector3 ok = game.Menu.btnOK.transform.localPosition;
        game.Menu.ShowRessurectionPanel();
        Assert.True(game.Menu.RessurectionPanel.activeSelf);
        Assert.Equal("25.00 %", game.Menu.RessurectionValue.text);
        Assert.Equal("Accumulative ressurection multiplier: 1.3500", game.Menu.TotalRessurectionValue.text);

        // Pressing reset once and then hiding the panel must put btnOK back where it started.
        game.Menu.ResetProgress();
        game.Menu.HideRessurectionPanel();
        Assert.Equal(ok, game.Menu.btnOK.transform.localPosition);
        Assert.False(game.Menu.RessurectionPanel.activeSelf);
    }

    [Fact]
    public void OneResetPressOnlySwapsTheButtons()
    {
        GameScene game = Start();
        Vector3 ok = game.Menu.btnOK.transform.localPosition, cancel = game.Menu.btnCancel.transform.localPosition;
        game.Menu.ShowRessurectionPanel();
        // The first press only swaps the OK and Cancel positions; no scene loads and ResCount is
        // not written.
        game.Menu.ResetProgress();
        Assert.Equal(cancel, game.Menu.btnOK.transform.localPosition);
        Assert.Equal(ok, game.Menu.btnCancel.transform.localPosition);
        Assert.Null(Engine.LoadedScene);
        Assert.False(PlayerPrefs.HasKey("ResCount"));
    }

    [Fact]
    public void SecondResetPressWritesStartingValuesAndAddsTheGain()
    {
        GameScene game = StartWith("Brains=500 HarvestUpgrade01=200 HarvestUpgrade01Cost=900 ZombieUpgrade03=50 ResCount=2", 0);
        game.Menu.ShowRessurectionPanel();
        game.Menu.ResetProgress();
        // The second press writes starting values (HarvestUpgrade01 level 0, cost 15, Brains 0),
        // stores the multiplier as 1.25, raises ResCount from 2 to 3 and loads the Loading scene.
        game.Menu.ResetProgress();

        Assert.Equal("Loading", Engine.LoadedScene);
        Assert.Equal(0f, game.Tap.Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("HarvestUpgrade01"));
        Assert.Equal(15f, PlayerPrefs.GetFloat("HarvestUpgrade01Cost"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Brains"));
        Assert.Equal(1.25f, PlayerPrefs.GetFloat("FinalRessurectionMultiplier"));
        Assert.Equal(3, PlayerPrefs.GetInt("ResCount"));

        // Loading again confirms that the written starting values are the ones restored.
        game = Start();
        Assert.Equal(0, Item<ItemManager>(game.Idle.HarvestUpgrade, 0).count);
        Assert.Equal("3", game.Menu.RessurectionCount.text);
    }

    [Fact]
    public void DeleteTakesTwoPressesThenDeletesEveryKey()
    {
        GameScene game = StartWith("Brains=500 Level=Map", 0);
        Vector3 ok = game.Menu.btnOKDelete.transform.localPosition;
        game.Menu.ShowDeletePanel();
        // Like reset, delete needs two presses; the first only moves btnOKDelete, and hiding the
        // panel returns it.
        game.Menu.DeleteAllThings();
        Assert.NotEqual(ok, game.Menu.btnOKDelete.transform.localPosition);
        game.Menu.HideDeletePanel();
        Assert.Equal(ok, game.Menu.btnOKDelete.transform.localPosition);
        Assert.False(game.Menu.DeletePanel.activeSelf);

        game.Menu.ShowDeletePanel();
        game.Menu.DeleteAllThings();
        // After the first press on a fresh show, Level is still present; the second press removes
        // every key, FirstTime included, and loads Loading.
        Assert.True(PlayerPrefs.HasKey("Level"));
        game.Menu.DeleteAllThings();
        Assert.False(PlayerPrefs.HasKey("Level"));
        Assert.False(PlayerPrefs.HasKey("FirstTime"));
        Assert.Equal("Loading", Engine.LoadedScene);
    }

    [Fact]
    public void RateQuitAndLoadMapRunFromTheStart()
    {
        // Program.Main reads press commands from standard input and prints what happens, so both
        // are redirected, and the console output is restored in finally.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("press RateGame\npress LoadMap\n"));
        try { Program.Main(new[] { "game" }); }
        finally { Console.SetOut(console); }
        Assert.Contains("opened URL: market://details?id=", output.ToString());
        Assert.Contains("scene loaded: Map", output.ToString());
        // LoadMap stores Level=Game but leaves Brains unsaved, while QuitGame in the second run
        // does write Brains.
        Assert.Equal("Game", PlayerPrefs.GetString("Level"));
        Assert.False(PlayerPrefs.HasKey("Brains"));

        Console.SetIn(new StringReader("press QuitGame\n"));
        Program.Main(new[] { "game" });
        Assert.True(PlayerPrefs.HasKey("Brains"));
    }
}
