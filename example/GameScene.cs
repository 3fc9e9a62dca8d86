/*
 * Builds the game scene's objects and wires them together; it sends no messages, so Program.Load
 * sends Awake and then Start after Build returns. Every GameObject joins Engine.Objects in its
 * constructor, so each object made here, named or not, is in the scene. One GameManager object
 * carries GoldPerSec and IdleEngine, and a Canvas object carries MenuController. IdleEngine and
 * MenuController are given the same upgrade arrays, menus, texts and TapButton, so a change made
 * through one is seen by the other. Inactive objects get no messages from Engine.SendMessage and
 * are not found by GameObject.Find.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene, built in code as Unity would load it: its objects, components and inspector
/// values. The decorations start inactive; Load switches them on by upgrade level.
/// </summary>
public class GameScene
{
    public IdleEngine Idle;
    public MenuController Menu;
    public TapButton Tap;
    public GoldPerSec GoldPerSec;

    /// <summary>
    /// Each table's length sets how many upgrade objects are made: 11 harvest, 7 zombie and 4
    /// general.
    /// </summary>
    private static readonly float[] HarvestCosts = { 15, 100, 500, 3000, 10000, 40000, 200000, 1666666, 123456789, 4000000000, 75000000000 };
    private static readonly float[] ZombieCosts = { 10, 30, 500, 1000, 5000, 10000, 100000 };
    private static readonly float[] GeneralCosts = { 1000, 2000, 3000, 4000 };

    public static GameScene Build()
    {
        GameScene scene = new GameScene();
        GameObject manager = new GameObject("GameManager");
        scene.GoldPerSec = manager.AddComponent<GoldPerSec>();
        IdleEngine idle = scene.Idle = manager.AddComponent<IdleEngine>();
        MenuController menu = scene.Menu = new GameObject("Canvas").AddComponent<MenuController>();
        idle._goldPerSec = scene.GoldPerSec;
        menu._idleEngine = idle;

        // The chained assignment gives IdleEngine and MenuController one shared array, not two
        // copies. For harvest items the rate is cost / 100, so a 15 item gets 0.15 per level and a
        // 100 item gets 1.
        idle.HarvestUpgrade = menu.HarvestUpgrade = Upgrades<ItemManager>("HarvestUpgrade", HarvestCosts, (item, cost) => { item.cost = cost; item.rate = cost / 100f; });
        idle.ZombieUpgrade = menu.ZombieUpgrade = Upgrades<UpgradeTap>("ZombieUpgrade", ZombieCosts, (upgrade, cost) => upgrade.cost = cost);
        idle.GeneralUpgrade = menu.GeneralUpdate = Upgrades<GeneralUpdater>("GeneralUpgrade", GeneralCosts, (upgrade, cost) => upgrade.cost = cost);
        // The items keep HarvestUpgrade's order, so items[i] is the component on
        // HarvestUpgrade[i]. GoldPerSec sums count times rate over all of them.
        scene.GoldPerSec.items = idle.HarvestUpgrade.Select(o => o.GetComponent<ItemManager>()).ToArray();

        // MenuController's four menu fields are read from this array by index, so the order here
        // fixes which menu is which.
        idle.Menus = new[] { Make("BrainHarvestingMenu", false), Make("MenuZombieUpgrade", false), Make("MenuOptions", false), Make("MenuGeneralUpgrades", false) };
        menu.BrainHarvestingMenu = idle.Menus[0];
        menu.MenuZombieUpgrade = idle.Menus[1];
        menu.MenuOptions = idle.Menus[2];
        menu.MenuGeneralUpgrades = idle.Menus[3];
        idle.IdlePanel = menu.IdlePanel = Make("IdlePanel", false);
        idle.AwayTimeText = MakeText("AwayTimeText");
        idle.AwayBrainsText = MakeText("AwayBrainsText");
        idle.MaximumAwayTime = MakeText("MaximumAwayTime");
        idle.TotalBrainsText = menu.TotalBrainsText = MakeText("TotalBrainsText");
        menu.RessurectionPanel = Make("RessurectionPanel", false);
        menu.DeletePanel = Make("DeletePanel", false);
        menu.RessurectionValue = MakeText("RessurectionValue");
        menu.TotalRessurectionValue = MakeText("TotalRessurectionValue");
        menu.RessurectionCount = MakeText("RessurectionCount");
        menu.CurrentMultiplier = MakeText("CurrentMultiplier");
        menu.btnOK = MakeButton("btnOK", -100, 0);
        menu.btnCancel = MakeButton("btnCancel", 100, 0);
        menu.btnOKDelete = MakeButton("btnOKDelete", -100, -50);
        menu.btnCancelDelete = MakeButton("btnCancelDelete", 100, -50);

        // One TapButton serves the scene, IdleEngine and MenuController, and it holds the live
        // balance they all read.
        TapButton tap = scene.Tap = idle._tapButton = menu._tapButton = new GameObject("TapButton").AddComponent<TapButton>();
        tap.GoldPerTap = 0.1f;
        tap.HellGotLooseTapMultiplier = 2f;
        tap.goldDisplay = MakeText("GoldDisplay");
        tap.goldPerTapDisplay = MakeText("GoldPerTapDisplay");

        // TreeTrunk is kept in no field, but it is still an active scene object, so Show lists it
        // and GameObject.Find can reach it by name.
        new GameObject("TreeTrunk");
        idle.SavingPorgress = new GameObject("SavingProgress").AddComponent<Animator>();
        idle.HellSlider = new GameObject("HellSlider").AddComponent<Slider>();

        idle.TreeBase = Make("TreeBase", false);
        idle.DevlishLeftHand = Make("DevlishLeftHand", false);
        idle.DevlishLeftHand.AddComponent<TrailRenderer>();
        idle.DevineRightHand = Make("DevineRightHand", false);
        idle.DevineRightHand.AddComponent<TrailRenderer>();
        // Many gives numbered names starting at 1, here ZombieLamp1 to ZombieLamp3, and every one
        // starts inactive.
        idle.ZombieLamp = Many("ZombieLamp", 3);
        idle.Fence = Many("Fence", 7);
        idle.HellPortal = Make("HellPortal", false);
        idle.CrawlingBrain = Many("CrawlingBrain", 3);
        idle.ZArcReactor = Make("ZArcReactor", false);
        idle.ZombieCrown = Make("ZombieCrown", false);
        idle.Pumkin = Make("Pumkin", false);
        idle.Fireflies = Make("Fireflies", false);
        idle.TwinZombie = Many("TwinZombie", 3);
        idle.RightFootGlow = Make("RightFootGlow", false);
        idle.LeftFootGlow = Make("LeftFootGlow", false);
        idle.HunterStick = Make("HunterStick", false);
        return scene;
    }

    /// <summary>
    /// One object per upgrade, named Name01, Name02..., each set up from its starting price; a
    /// harvest item's per-level rate grows with its price.
    /// </summary>
    private static GameObject[] Upgrades<T>(string name, float[] costs, Action<T, float> setUp) where T : Component, new()
    {
        GameObject[] upgrades = new GameObject[costs.Length];
        for (int i = 0; i < costs.Length; i++)
        {
            // The index is padded to two digits, so the 11 harvest costs give HarvestUpgrade01 to
            // HarvestUpgrade11.
            upgrades[i] = new GameObject(name + (i + 1).ToString("00"));
            setUp(upgrades[i].AddComponent<T>(), costs[i]);
        }
        return upgrades;
    }

    private static GameObject Make(string name, bool active)
    {
        GameObject made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    private static GameObject[] Many(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => Make(name + i, false)).ToArray();
    }

    private static Text MakeText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    private static Button MakeButton(string name, float x, float y)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        // The button has no parent, so its local position is also its world position, and Show
        // prints it, for example (-100.00, 0.00, 0.00).
        button.transform.localPosition = new Vector3(x, y, 0);
        return button;
    }
}
