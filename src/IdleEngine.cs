/*
 * Saves and restores an idle game's progress through EasySave key/value calls, and rebuilds the
 * scene from the restored upgrade levels. Awake restores state only when the "FirstTime" key holds
 * 1, then starts a self-renewing autosave chain. Each Save writes brains, hell values and the
 * level and cost of every upgrade slot, schedules the next Save after SaveDelay seconds and raises
 * OnSave. Load raises OnLoad, reads the same keys back, turns levels into activated objects, trunk
 * lights, delivery and cooldown periods, then computes offline earnings from the time since the
 * last save, capped at MaxIdleTime. Save and Load share key names, so a key renamed in one must be
 * renamed in the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class IdleEngine : MonoBehaviour
{

    /// <summary>
    /// Static, so subscribers are shared by every instance of the class. OnSave is raised at the
    /// very end of Save, after every key has been written and the next autosave scheduled.
    /// </summary>
    public delegate void _Save();
    public static event _Save OnSave;

    /// <summary>
    /// OnLoad is raised at the start of Load, before any key is read, so its handlers run before
    /// this class restores its own state.
    /// </summary>
    public delegate void _Load();
    public static event _Load OnLoad;

    /// <summary>
    /// OnInitilize is raised only through Initilize, which Main calls before Load, so its handlers
    /// run ahead of OnLoad handlers.
    /// </summary>
    public delegate void _Initilize();
    public static event _Initilize OnInitilize;

    /// <summary>
    /// Seconds between autosaves; Awake uses it for the first Save and every Save uses it to
    /// schedule the next.
    /// </summary>
    public float SaveDelay = 30f;
    /// <summary>
    /// Holds the total read by Load, which copies it into _tapButton.Gold; Save writes
    /// _tapButton.Gold, not this field.
    /// </summary>
    public float Brains;
    public GameObject IdlePanel;
    public Text AwayTimeText;
    public Text AwayBrainsText;
    public Text TotalBrainsText;
    public Text MaximumAwayTime;
    /// <summary>
    /// Needs at least 11 objects carrying ItemManager, because Save and Load index 0 to 10 directly
    /// and a shorter array throws.
    /// </summary>
    public GameObject[] HarvestUpgrade;
    /// <summary>
    /// Needs at least 7 objects carrying UpgradeTap, indexed 0 to 6 by Save and Load.
    /// </summary>
    public GameObject[] ZombieUpgrade;
    /// <summary>
    /// Needs at least 4 objects carrying GeneralUpdater; the level at index 1 sets the hell slider
    /// maximum, index 2 the hell duration and index 3 the idle cap.
    /// </summary>
    public GameObject[] GeneralUpgrade;
    /// <summary>
    /// Load hides indices 0 to 3, so at least four entries are needed.
    /// </summary>
    public GameObject[] Menus;
    /// <summary>
    /// Seconds since the last save, already capped at MaxIdleTime by Load.
    /// </summary>
    public float TotalSec;
    /// <summary>
    /// Offline earnings computed by Load; Load only displays this value and does not add it to
    /// _tapButton.Gold.
    /// </summary>
    public float TotalAwayBrains;
    /// <summary>
    /// Cap on counted offline seconds; Load sets it to 3600 plus 360 per level of
    /// GeneralUpgrade[3], so level 5 gives 5400 seconds.
    /// </summary>
    public int MaxIdleTime;
    /// <summary>
    /// Interval at which Update hides the saving indicator; it is a separate field from
    /// _goldPerSec.TombstoneCoolPeriod, which Load sets.
    /// </summary>
    public float TombstoneCoolPeriod = 2f;
    public TapButton _tapButton;
    public GoldPerSec _goldPerSec;
    /// <summary>
    /// Next Time.time at which Update hides the indicator; it starts at 0 and advances in fixed
    /// steps of TombstoneCoolPeriod.
    /// </summary>
    private float nextTombstoneTime;

    //Mengimport komponen-komponen yang berhubungan dengan skena permainan
    public GameObject
    TreeBase,
    DevlishLeftHand,
    DevineRightHand;
    /// <summary>
    /// Lamps switched on by HarvestUpgrade[1]; three entries are needed.
    /// </summary>
    public GameObject[] ZombieLamp;
    /// <summary>
    /// Fence sections switched on by HarvestUpgrade[2]; seven entries are needed.
    /// </summary>
    public GameObject[] Fence;
    public GameObject
    ZombieScroll,
    HarvestScroll,
    HellPortal;
    /// <summary>
    /// Switched on by HarvestUpgrade[6]; three entries are needed.
    /// </summary>
    public GameObject[] CrawlingBrain;
    /// <summary>
    /// Its "Show" bool is set true by Save and false by Update.
    /// </summary>
    public Animator SavingPorgress;
    public GameObject
    ZArcReactor,
    ZombieCrown,
    Pumkin,
    Fireflies;
    /// <summary>
    /// Switched on by HarvestUpgrade[10]; three entries are needed.
    /// </summary>
    public GameObject[] TwinZombie;
    /// <summary>
    /// Set by Load to the restored hell tap count.
    /// </summary>
    public Slider HellSlider;
    public GameObject
    RightFootGlow,
    LeftFootGlow,
    HunterStick;

    /// <summary>
    /// Loads only when "FirstTime" exists and reads 1. On a first run the key is written instead
    /// and the scene keeps its inspector values, so the zero-cost fallbacks at the end of Load do
    /// not run then.
    /// </summary>
    private void Awake()
    {
        EasySave _easySave = new EasySave();

        //Load game from last saved save point in there is any, if not save the initial data
        if (_easySave.isSaved("FirstTime"))
        {
            if (_easySave.LoadInt("FirstTime") == 1)
            {
                Load();
            }
        }
        else
        {
            // Marks that a save exists so the next start loads it; Save rewrites this key each
            // time as well.
            _easySave.SaveInt("FirstTime", 1);
        }

        //Invoking auto save is there is any 
        Invoke("Save", SaveDelay);
    }

    /// <summary>
    /// The null check skips the call when no handler is subscribed, which would otherwise throw.
    /// </summary>
    private void Initilize()
    {
        if (OnInitilize != null)
        {
            OnInitilize();
        }
    }
    /// <summary>
    /// Writes a save on quit so that LastPlayTime matches the exit time when the next Load measures
    /// time away.
    /// </summary>
    private void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Runs initialise handlers, then restores state, then starts the autosave chain; this order
    /// lets OnInitilize handlers run before OnLoad handlers.
    /// </summary>
    private void Main()
    {
        //Here we are assigning instances

        Initilize(); //Fire the initialize instance

        Load(); //Load game

        Invoke("Save", SaveDelay); //Save game after defined "SaveDelay" time in inspector
    }

    /// <summary>
    /// Each tick hides the indicator, so an indicator shown by Save stays visible until the next
    /// tick, at most about TombstoneCoolPeriod seconds.
    /// </summary>
    private void Update()
    {
        //Hide the saving indicator when ever tombstone timer is ready
        if (Time.time > nextTombstoneTime)
        {
            // Adding the period instead of resetting from Time.time keeps a fixed schedule: with a
            // period of 2, Time.time 0.5 moves it to 2, then 2.1 moves it to 4; after a long stall
            // it catches up one step per frame.
            nextTombstoneTime += TombstoneCoolPeriod;
            SavingPorgress.SetBool("Show", false);
        }
    }

    /// <summary>
    /// Writes the whole state and then reschedules itself, so one call keeps autosaving every
    /// SaveDelay seconds.
    /// </summary>
    private void Save()
    {

        // Shows the saving indicator; Update hides it on its next tick.
        SavingPorgress.SetBool("Show", true);
        EasySave _easySave = new EasySave();
        //Save total brains as how much player has now
        _easySave.SaveDateTime("LastPlayTime", System.DateTime.Now);
        // Stores the live gold from _tapButton, not the Brains field, which only changes in Load.
        _easySave.SaveFloat("Brains", _tapButton.Gold);
        // Written before the recomputation below, so the stored value is the one held on entry;
        // Load recomputes it from GeneralUpgrade[3] anyway.
        _easySave.SaveInt("MaxIdleTime", MaxIdleTime);


        //THE REST
        _easySave.SaveFloat("HellGotLooseTapMultiplier", _tapButton.HellGotLooseTapMultiplier);
        _easySave.SaveFloat("HellTapCount", _tapButton.TapCountDownForHell);
        // Key numbers are one-based and two-digit while indices are zero-based, so index 0 maps to
        // "HarvestUpgrade01" and index 10 to "HarvestUpgrade11".
        _easySave.SaveInt("HarvestUpgrade01", HarvestUpgrade[0].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade02", HarvestUpgrade[1].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade03", HarvestUpgrade[2].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade04", HarvestUpgrade[3].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade05", HarvestUpgrade[4].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade06", HarvestUpgrade[5].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade07", HarvestUpgrade[6].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade08", HarvestUpgrade[7].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade09", HarvestUpgrade[8].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade10", HarvestUpgrade[9].GetComponent<ItemManager>().count);
        _easySave.SaveInt("HarvestUpgrade11", HarvestUpgrade[10].GetComponent<ItemManager>().count);

        // Costs are stored as floats; Load restores them and replaces any zero with a fixed
        // starting cost.
        _easySave.SaveFloat("HarvestUpgrade01Cost", HarvestUpgrade[0].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade02Cost", HarvestUpgrade[1].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade03Cost", HarvestUpgrade[2].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade04Cost", HarvestUpgrade[3].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade05Cost", HarvestUpgrade[4].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade06Cost", HarvestUpgrade[5].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade07Cost", HarvestUpgrade[6].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade08Cost", HarvestUpgrade[7].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade09Cost", HarvestUpgrade[8].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade10Cost", HarvestUpgrade[9].GetComponent<ItemManager>().cost);
        _easySave.SaveFloat("HarvestUpgrade11Cost", HarvestUpgrade[10].GetComponent<ItemManager>().cost);

        // Zombie levels use keys ZombieUpgrade01 to ZombieUpgrade07 for indices 0 to 6.
        _easySave.SaveInt("ZombieUpgrade01", ZombieUpgrade[0].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade02", ZombieUpgrade[1].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade03", ZombieUpgrade[2].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade04", ZombieUpgrade[3].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade05", ZombieUpgrade[4].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade06", ZombieUpgrade[5].GetComponent<UpgradeTap>().count);
        _easySave.SaveInt("ZombieUpgrade07", ZombieUpgrade[6].GetComponent<UpgradeTap>().count);

        _easySave.SaveFloat("ZombieUpgrade01Cost", ZombieUpgrade[0].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade02Cost", ZombieUpgrade[1].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade03Cost", ZombieUpgrade[2].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade04Cost", ZombieUpgrade[3].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade05Cost", ZombieUpgrade[4].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade06Cost", ZombieUpgrade[5].GetComponent<UpgradeTap>().cost);
        _easySave.SaveFloat("ZombieUpgrade07Cost", ZombieUpgrade[6].GetComponent<UpgradeTap>().cost);

        // General upgrades store level and cost in pairs under GeneralUpgrade01 to
        // GeneralUpgrade04.
        _easySave.SaveInt("GeneralUpgrade01", GeneralUpgrade[0].GetComponent<GeneralUpdater>().count);
        _easySave.SaveFloat("GeneralUpgrade01Cost", GeneralUpgrade[0].GetComponent<GeneralUpdater>().cost);
        _easySave.SaveInt("GeneralUpgrade02", GeneralUpgrade[1].GetComponent<GeneralUpdater>().count);
        _easySave.SaveFloat("GeneralUpgrade02Cost", GeneralUpgrade[1].GetComponent<GeneralUpdater>().cost);
        _easySave.SaveInt("GeneralUpgrade03", GeneralUpgrade[2].GetComponent<GeneralUpdater>().count);
        _easySave.SaveFloat("GeneralUpgrade03Cost", GeneralUpgrade[2].GetComponent<GeneralUpdater>().cost);
        _easySave.SaveInt("GeneralUpgrade04", GeneralUpgrade[3].GetComponent<GeneralUpdater>().count);
        _easySave.SaveFloat("GeneralUpgrade04Cost", GeneralUpgrade[3].GetComponent<GeneralUpdater>().cost);


        // Same formulas as at the end of Load, applied at every autosave so levels bought since
        // the last Load take effect: GeneralUpgrade[2] level 10 gives 6 seconds, and
        // GeneralUpgrade[3] level 2 gives 4320 seconds.
        _tapButton.HellGotLooseDuration = (5f + GeneralUpgrade[2].GetComponent<GeneralUpdater>().count * 0.1f);
        MaxIdleTime = 3600 + (GeneralUpgrade[3].GetComponent<GeneralUpdater>().count * 360);

        // Keeps the flag that Awake checks, so the next start loads this save.
        _easySave.SaveInt("FirstTime", 1);

        // This reschedule is what makes autosave repeat; without it only one timed save would
        // follow startup.
        Invoke("Save", SaveDelay);

        // Handlers run only after every key above has been written.
        if(OnSave != null)
        {
            OnSave();
        }
    }

    /// <summary>
    /// Restores state in a fixed order: each group's levels and costs are read before the blocks
    /// that use them, general levels before the derived values, and the idle cap before offline
    /// earnings are computed.
    /// </summary>
    private void Load()
    {
        EasySave _easySave = new EasySave();

        // Raised before any read, so handlers see this class's state as it was before loading.
        if (OnLoad != null)
        {
            OnLoad();
        }

        // The timestamp written by the latest Save; it is used at the end of this method for the
        // offline span.
        System.DateTime savedTime = _easySave.LoadDateTime("LastPlayTime");
        
        // A stored multiplier of zero is replaced by 1 before the gold-per-second call further
        // down.
        _goldPerSec.RessurectionMultiplier = _easySave.LoadFloat("FinalRessurectionMultiplier");
        if(_goldPerSec.RessurectionMultiplier == 0)
        {
            _goldPerSec.RessurectionMultiplier = 1f;
        }

        // Shown raw in the total text, while the away amount further down is formatted through
        // CurrencyConvertor.
        Brains = _easySave.LoadFloat("Brains");
        TotalBrainsText.text = "" + Brains;
        // Recomputed from GeneralUpgrade[3] further down, before the idle cap is applied.
        MaxIdleTime = _easySave.LoadInt("MaxIdleTime");

        //THE REST
        _tapButton.HellGotLooseTapMultiplier = _easySave.LoadFloat("HellGotLooseTapMultiplier");
        _tapButton.TapCountDownForHell = _easySave.LoadFloat("HellTapCount");
        // Keeps the slider in step with the restored tap countdown.
        HellSlider.value = _tapButton.TapCountDownForHell;
        // Levels must be restored before the visual blocks below, which read them.
        HarvestUpgrade[0].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade01");
        HarvestUpgrade[1].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade02");
        HarvestUpgrade[2].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade03");
        HarvestUpgrade[3].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade04");
        HarvestUpgrade[4].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade05");
        HarvestUpgrade[5].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade06");
        HarvestUpgrade[6].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade07");
        HarvestUpgrade[7].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade08");
        HarvestUpgrade[8].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade09");
        HarvestUpgrade[9].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade10");
        HarvestUpgrade[10].GetComponent<ItemManager>().count = _easySave.LoadInt("HarvestUpgrade11");

        // Restored costs may be zero; the fallbacks at the end of this method replace zeros with
        // fixed starting costs.
        HarvestUpgrade[0].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade01Cost");
        HarvestUpgrade[1].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade02Cost");
        HarvestUpgrade[2].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade03Cost");
        HarvestUpgrade[3].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade04Cost");
        HarvestUpgrade[4].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade05Cost");
        HarvestUpgrade[5].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade06Cost");
        HarvestUpgrade[6].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade07Cost");
        HarvestUpgrade[7].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade08Cost");
        HarvestUpgrade[8].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade09Cost");
        HarvestUpgrade[9].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade10Cost");
        HarvestUpgrade[10].GetComponent<ItemManager>().cost = _easySave.LoadFloat("HarvestUpgrade11Cost");






        // Spawns one trunk light per level, up to 109: levels 1 to 36 add a yellow ring of radius
        // 1.5, 37 to 73 a red ring of radius 2 and 74 to 109 a blue ring of radius 2.5; higher
        // levels add none. Each Load call spawns the lights again.
        if (HarvestUpgrade[0].GetComponent<ItemManager>().count > 0)
        {
            for (int i = 0; i < HarvestUpgrade[0].GetComponent<ItemManager>().count; i++)
            {
                if (i < 36)
                {
                    // Looks up the prefab and the object named "TreeTrunk" on every iteration, so
                    // both must exist or Instantiate gets null.
                    GameObject _light = Instantiate(Resources.Load<GameObject>("Prefabs/YellowTreeTrunkLight"), GameObject.Find("TreeTrunk").transform, true);
                    // The angle is i·2π/36, so slots sit 10 degrees apart, and the whole vector,
                    // height included, is scaled: i = 9 gives angle π/2 and a local position of
                    // about (0, 0.075, 1.5).
                    _light.transform.localPosition = new Vector3(Mathf.Cos(i * Mathf.PI * 2 / 36), .05f, Mathf.Sin(i * Mathf.PI * 2 / 36)) * 1.5f;
                }
                else if (i >= 36 && i < 73)
                {
                    GameObject _light = Instantiate(Resources.Load<GameObject>("Prefabs/RedTreeTrunkLight"), GameObject.Find("TreeTrunk").transform, true);
                    // Uses the same angle formula, so i = 36 lands at angle 2π, in line with i =
                    // 0. The height is 0.1 × 2 = 0.2.
                    _light.transform.localPosition = new Vector3(Mathf.Cos(i * Mathf.PI * 2 / 36), .1f, Mathf.Sin(i * Mathf.PI * 2 / 36)) * 2;
                }
                else if (i >= 73 && i < 109)
                {
                    GameObject _light = Instantiate(Resources.Load<GameObject>("Prefabs/BlueTreeTrunkLight"), GameObject.Find("TreeTrunk").transform, true);
                    // The height is 0.15 × 2.5 = 0.375, above the two inner rings.
                    _light.transform.localPosition = new Vector3(Mathf.Cos(i * Mathf.PI * 2 / 36), .15f, Mathf.Sin(i * Mathf.PI * 2 / 36)) * 2.5f;
                }
            }
        }
        // Levels 1 to 24 show one lamp, 25 to 49 show two and 50 or more show three. Lamps are
        // only switched on here, never off.
        if (HarvestUpgrade[1].GetComponent<ItemManager>().count > 0)
        {
            if (HarvestUpgrade[1].GetComponent<ItemManager>().count < 25)
            {
                if (!ZombieLamp[0].activeSelf)
                    ZombieLamp[0].SetActive(true);
            }
            else if (HarvestUpgrade[1].GetComponent<ItemManager>().count >= 25 && HarvestUpgrade[1].GetComponent<ItemManager>().count < 50)
            {
                if (!ZombieLamp[0].activeSelf)
                    ZombieLamp[0].SetActive(true);
                if (!ZombieLamp[1].activeSelf)
                    ZombieLamp[1].SetActive(true);
            }
            else
            {
                if (!ZombieLamp[0].activeSelf)
                    ZombieLamp[0].SetActive(true);
                if (!ZombieLamp[1].activeSelf)
                    ZombieLamp[1].SetActive(true);
                if (!ZombieLamp[2].activeSelf)
                    ZombieLamp[2].SetActive(true);
            }
        }
        // One more fence section per ten levels: level 35 shows Fence[0] to Fence[3], and level 60
        // or more shows all seven.
        if (HarvestUpgrade[2].GetComponent<ItemManager>().count > 0)
        {
            if (HarvestUpgrade[2].GetComponent<ItemManager>().count < 10)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
            }
            else if (HarvestUpgrade[2].GetComponent<ItemManager>().count >= 10 && HarvestUpgrade[2].GetComponent<ItemManager>().count < 20)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
            }
            else if (HarvestUpgrade[2].GetComponent<ItemManager>().count >= 20 && HarvestUpgrade[2].GetComponent<ItemManager>().count < 30)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
                if (!Fence[2].activeSelf)
                    Fence[2].SetActive(true);
            }
            else if (HarvestUpgrade[2].GetComponent<ItemManager>().count >= 30 && HarvestUpgrade[2].GetComponent<ItemManager>().count < 40)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
                if (!Fence[2].activeSelf)
                    Fence[2].SetActive(true);
                if (!Fence[3].activeSelf)
                    Fence[3].SetActive(true);
            }
            else if (HarvestUpgrade[2].GetComponent<ItemManager>().count >= 40 && HarvestUpgrade[2].GetComponent<ItemManager>().count < 50)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
                if (!Fence[2].activeSelf)
                    Fence[2].SetActive(true);
                if (!Fence[3].activeSelf)
                    Fence[3].SetActive(true);
                if (!Fence[4].activeSelf)
                    Fence[4].SetActive(true);
            }
            else if (HarvestUpgrade[2].GetComponent<ItemManager>().count >= 50 && HarvestUpgrade[2].GetComponent<ItemManager>().count < 60)
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
                if (!Fence[2].activeSelf)
                    Fence[2].SetActive(true);
                if (!Fence[3].activeSelf)
                    Fence[3].SetActive(true);
                if (!Fence[4].activeSelf)
                    Fence[4].SetActive(true);
                if (!Fence[5].activeSelf)
                    Fence[5].SetActive(true);
            }
            else
            {
                if (!Fence[0].activeSelf)
                    Fence[0].SetActive(true);
                if (!Fence[1].activeSelf)
                    Fence[1].SetActive(true);
                if (!Fence[2].activeSelf)
                    Fence[2].SetActive(true);
                if (!Fence[3].activeSelf)
                    Fence[3].SetActive(true);
                if (!Fence[4].activeSelf)
                    Fence[4].SetActive(true);
                if (!Fence[5].activeSelf)
                    Fence[5].SetActive(true);
                if (!Fence[6].activeSelf)
                    Fence[6].SetActive(true);
            }
        }
        // Finds the GoldPerSec by the object name "GameManager" rather than through the
        // _goldPerSec field, and enables deliveries for any level above zero.
        if (HarvestUpgrade[3].GetComponent<ItemManager>().count > 0)
        {
            GameObject _cotrol = GameObject.Find("GameManager");
            _cotrol.GetComponent<GoldPerSec>().StartDelivery = true;
            // Delivery period by level: 1 to 4 gives 60 seconds, 5 to 14 gives 45, 15 to 29 gives
            // 30, 30 to 59 gives 25 and 60 or more gives 20.
            if (HarvestUpgrade[3].GetComponent<ItemManager>().count < 5)
            {
                _cotrol.GetComponent<GoldPerSec>().DeleveryPeriod = 60f;
            }
            else if (HarvestUpgrade[3].GetComponent<ItemManager>().count >= 5 && HarvestUpgrade[3].GetComponent<ItemManager>().count < 15)
            {
                _cotrol.GetComponent<GoldPerSec>().DeleveryPeriod = 45f;
            }
            else if (HarvestUpgrade[3].GetComponent<ItemManager>().count >= 15 && HarvestUpgrade[3].GetComponent<ItemManager>().count < 30)
            {
                _cotrol.GetComponent<GoldPerSec>().DeleveryPeriod = 30f;
            }
            else if (HarvestUpgrade[3].GetComponent<ItemManager>().count >= 30 && HarvestUpgrade[3].GetComponent<ItemManager>().count < 60)
            {
                _cotrol.GetComponent<GoldPerSec>().DeleveryPeriod = 25f;
            }
            else
            {
                _cotrol.GetComponent<GoldPerSec>().DeleveryPeriod = 20f;
            }

            // The first delivery comes one full period after loading: level 20 gives Time.time +
            // 30.
            _cotrol.GetComponent<GoldPerSec>().nextDeleiveryTime = Time.time + (_cotrol.GetComponent<GoldPerSec>().DeleveryPeriod);

        }
        // Sets the cooldown on _goldPerSec, not this class's own field. Levels 1 to 9 give 90
        // seconds, 10 to 19 give 60, 20 to 29 give 45, 30 to 39 give 35 and 40 or more give 30; at
        // level 0 the value is left as it was.
        if (HarvestUpgrade[4].GetComponent<ItemManager>().count > 0) //ÇADIR COOLDOWN DE TOMBSTONE
        {
            if (HarvestUpgrade[4].GetComponent<ItemManager>().count < 10)
            {
                _goldPerSec.TombstoneCoolPeriod = 90f;
            }
            else if (HarvestUpgrade[4].GetComponent<ItemManager>().count >= 10 && HarvestUpgrade[4].GetComponent<ItemManager>().count < 20)
            {
                _goldPerSec.TombstoneCoolPeriod = 60f;
            }
            else if (HarvestUpgrade[4].GetComponent<ItemManager>().count >= 20 && HarvestUpgrade[4].GetComponent<ItemManager>().count < 30)
            {
                _goldPerSec.TombstoneCoolPeriod = 45f;
            }
            else if (HarvestUpgrade[4].GetComponent<ItemManager>().count >= 30 && HarvestUpgrade[4].GetComponent<ItemManager>().count < 40)
            {
                _goldPerSec.TombstoneCoolPeriod = 35f;
            }
            else if (HarvestUpgrade[4].GetComponent<ItemManager>().count >= 40)
            {
                _goldPerSec.TombstoneCoolPeriod = 30f;
            }
        }
        // Unlock-style upgrade: any level above zero shows the portal, and more levels change
        // nothing here.
        if (HarvestUpgrade[5].GetComponent<ItemManager>().count > 0)
        {
            if (!HellPortal.activeSelf)
                HellPortal.SetActive(true);
        }
        // Levels 1 to 9 show one crawling brain, 10 to 19 show two and 20 or more show three.
        if (HarvestUpgrade[6].GetComponent<ItemManager>().count > 0)
        {
            if (HarvestUpgrade[6].GetComponent<ItemManager>().count < 10)
            {
                if (!CrawlingBrain[0].activeSelf)
                    CrawlingBrain[0].SetActive(true);
            }
            else if (HarvestUpgrade[6].GetComponent<ItemManager>().count >= 10 && HarvestUpgrade[6].GetComponent<ItemManager>().count < 20)
            {
                if (!CrawlingBrain[0].activeSelf)
                    CrawlingBrain[0].SetActive(true);
                if (!CrawlingBrain[1].activeSelf)
                    CrawlingBrain[1].SetActive(true);
            }
            else
            {
                if (!CrawlingBrain[0].activeSelf)
                    CrawlingBrain[0].SetActive(true);
                if (!CrawlingBrain[1].activeSelf)
                    CrawlingBrain[1].SetActive(true);
                if (!CrawlingBrain[2].activeSelf)
                    CrawlingBrain[2].SetActive(true);
            }
        }
        // Like the portal, the next three upgrades each show a single object at any level above
        // zero.
        if (HarvestUpgrade[7].GetComponent<ItemManager>().count > 0)
        {
            if (!ZArcReactor.activeSelf)
                ZArcReactor.SetActive(true);
        }
        if (HarvestUpgrade[8].GetComponent<ItemManager>().count > 0)
        {
            if (!Pumkin.activeSelf)
                Pumkin.SetActive(true);
        }
        if (HarvestUpgrade[9].GetComponent<ItemManager>().count > 0)
        {
            if (!Fireflies.activeSelf)
                Fireflies.SetActive(true);
        }
        // Same tiers as the crawling brains: 1 to 9 gives one twin, 10 to 19 two, 20 or more
        // three.
        if (HarvestUpgrade[10].GetComponent<ItemManager>().count > 0)
        {
            if (HarvestUpgrade[10].GetComponent<ItemManager>().count < 10)
            {
                if (!TwinZombie[0].activeSelf)
                    TwinZombie[0].SetActive(true);
            }
            else if (HarvestUpgrade[10].GetComponent<ItemManager>().count >= 10 && HarvestUpgrade[10].GetComponent<ItemManager>().count < 20)
            {
                if (!TwinZombie[0].activeSelf)
                    TwinZombie[0].SetActive(true);
                if (!TwinZombie[1].activeSelf)
                    TwinZombie[1].SetActive(true);
            }
            else
            {
                if (!TwinZombie[0].activeSelf)
                    TwinZombie[0].SetActive(true);
                if (!TwinZombie[1].activeSelf)
                    TwinZombie[1].SetActive(true);
                if (!TwinZombie[2].activeSelf)
                    TwinZombie[2].SetActive(true);
            }
        }





        // Zombie levels are restored here, after the harvest visuals and before the zombie visuals
        // below that read them.
        ZombieUpgrade[0].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade01");
        ZombieUpgrade[1].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade02");
        ZombieUpgrade[2].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade03");
        ZombieUpgrade[3].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade04");
        ZombieUpgrade[4].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade05");
        ZombieUpgrade[5].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade06");
        ZombieUpgrade[6].GetComponent<UpgradeTap>().count = _easySave.LoadInt("ZombieUpgrade07");

        ZombieUpgrade[0].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade01Cost");
        ZombieUpgrade[1].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade02Cost");
        ZombieUpgrade[2].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade03Cost");
        ZombieUpgrade[3].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade04Cost");
        ZombieUpgrade[4].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade05Cost");
        ZombieUpgrade[5].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade06Cost");
        ZombieUpgrade[6].GetComponent<UpgradeTap>().cost = _easySave.LoadFloat("ZombieUpgrade07Cost");







        // Grows TreeBase by 0.01 per level on each axis, added to its current scale: level 20 adds
        // 0.2. A second Load call adds the growth again.
        if (ZombieUpgrade[0].GetComponent<UpgradeTap>().count > 0)
        {
            if (!TreeBase.activeSelf)
                TreeBase.SetActive(true);
            for (int i = 0; i < ZombieUpgrade[0].GetComponent<UpgradeTap>().count; i++)
            {
                TreeBase.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
            }
        }
        if (ZombieUpgrade[1].GetComponent<UpgradeTap>().count > 0)
        {
            if (!DevlishLeftHand.activeSelf)
                DevlishLeftHand.SetActive(true);
            for (int i = 0; i < ZombieUpgrade[1].GetComponent<UpgradeTap>().count; i++)
            {
                // Trail time is 0.25 seconds plus level / 250, so level 25 gives 0.35 seconds; the
                // 250f literal keeps the division in floating point. Every loop pass assigns this
                // same value.
                DevlishLeftHand.GetComponent<TrailRenderer>().time = 0.25f + (ZombieUpgrade[1].GetComponent<UpgradeTap>().count / 250f); 
            }
        }
        if (ZombieUpgrade[2].GetComponent<UpgradeTap>().count > 0)
        {
            if (!DevineRightHand.activeSelf)
                DevineRightHand.SetActive(true);
            for (int i = 0; i < ZombieUpgrade[2].GetComponent<UpgradeTap>().count; i++)
            {
                DevineRightHand.GetComponent<TrailRenderer>().time = 0.25f + (ZombieUpgrade[2].GetComponent<UpgradeTap>().count / 250f);
            }

        }
        // The remaining zombie upgrades each show one object at any level above zero.
        if (ZombieUpgrade[3].GetComponent<UpgradeTap>().count > 0)
        {
            if (!ZombieCrown.activeSelf)
                ZombieCrown.SetActive(true);
        }
        if (ZombieUpgrade[4].GetComponent<UpgradeTap>().count > 0)
        {
            if (!RightFootGlow.activeSelf)
                RightFootGlow.SetActive(true);
        }
        if (ZombieUpgrade[5].GetComponent<UpgradeTap>().count > 0)
        {
            if (!LeftFootGlow.activeSelf)
                LeftFootGlow.SetActive(true);
        }
        if (ZombieUpgrade[6].GetComponent<UpgradeTap>().count > 0)
        {
            if (!HunterStick.activeSelf)
                HunterStick.SetActive(true);
        }






        // General levels must be restored before the three derived values below, and before the
        // idle cap is applied.
        GeneralUpgrade[0].GetComponent<GeneralUpdater>().count = _easySave.LoadInt("GeneralUpgrade01");
        GeneralUpgrade[0].GetComponent<GeneralUpdater>().cost = _easySave.LoadFloat("GeneralUpgrade01Cost");
        GeneralUpgrade[1].GetComponent<GeneralUpdater>().count = _easySave.LoadInt("GeneralUpgrade02");
        GeneralUpgrade[1].GetComponent<GeneralUpdater>().cost = _easySave.LoadFloat("GeneralUpgrade02Cost");
        GeneralUpgrade[2].GetComponent<GeneralUpdater>().count = _easySave.LoadInt("GeneralUpgrade03");
        GeneralUpgrade[2].GetComponent<GeneralUpdater>().cost = _easySave.LoadFloat("GeneralUpgrade03Cost");
        GeneralUpgrade[3].GetComponent<GeneralUpdater>().count = _easySave.LoadInt("GeneralUpgrade04");
        GeneralUpgrade[3].GetComponent<GeneralUpdater>().cost = _easySave.LoadFloat("GeneralUpgrade04Cost");

        // The slider maximum drops by 5 per level from 500: level 20 gives 400, and level 100
        // gives 0.
        _tapButton.HellSliderMaxValue = 500 - (GeneralUpgrade[1].GetComponent<GeneralUpdater>().count * 5);
        // Hell duration grows by 0.1 seconds per level from 5: level 10 gives 6 seconds.
        _tapButton.HellGotLooseDuration = (5f + GeneralUpgrade[2].GetComponent<GeneralUpdater>().count * 0.1f);
        MaxIdleTime = 3600 + (GeneralUpgrade[3].GetComponent<GeneralUpdater>().count * 360);



        // A negative span, as when the clock moves backwards, gives no positive earnings, so the
        // away panel stays closed.
        System.TimeSpan timeAway = System.DateTime.Now - savedTime;
        TotalSec = (float)timeAway.TotalSeconds;

        // Caps counted time: five hours away with a MaxIdleTime of 3600 counts as 3600 seconds.
        if (TotalSec >= MaxIdleTime)
        {
            TotalSec = MaxIdleTime;
        }

        // Called only after every upgrade level and the resurrection multiplier have been
        // restored. For example, 3600 seconds at 2 per second gives 7200.
        TotalAwayBrains = TotalSec * _goldPerSec.GetGoldPerSecond();
        // Live gold is set to the saved total only; the away earnings are shown but not added
        // here.
        _tapButton.Gold = Brains;

        //SetActive Every menu false
        Menus[0].SetActive(false);
        Menus[1].SetActive(false);
        Menus[2].SetActive(false);
        Menus[3].SetActive(false);
        

        // The small threshold keeps the panel closed for zero, negative or near-zero earnings.
        if (TotalAwayBrains > 0.000001f)
        {
            IdlePanel.SetActive(true);
            int totalHours = (int)Mathf.Floor(TotalSec / 3600); //Calculating how many hour the player has spent since he logedout
            // Remainders split the seconds: 3725 gives 1 hour; 3725 % 3600 = 125, which gives 2
            // minutes; and 125 % 60 = 5 seconds.
            int totalMinutes = (int)Mathf.Floor((TotalSec % 3600) / 60);
            int totalSecond = (int)Mathf.Floor(((TotalSec % 3600) % 60));

            // Leading zero units are dropped, but once hours appear minutes always appear too, as
            // in "1 Hours & 0 Minutes & 5 Seconds ".
            if (totalHours == 0)
            {
                if (totalMinutes == 0)
                {
                    AwayTimeText.text = totalSecond + " Seconds ";
                }
                else
                {
                    AwayTimeText.text = totalMinutes + " Minutes & " + totalSecond + " Seconds ";
                }
            }
            else
            {
                AwayTimeText.text = totalHours + " Hours & " + totalMinutes + " Minutes & " + totalSecond + " Seconds ";

            }
            // Formats the amount through the CurrencyConvertor singleton with all three flags
            // false.
            AwayBrainsText.text = CurrencyConvertor.Instance.GetCurrencyIntoString(TotalAwayBrains, false, false, false) + " Brains";
            // Shows the cap in hours to one decimal: 5400 seconds displays as "1.5".
            MaximumAwayTime.text = "[Max Away Time: " + (MaxIdleTime / 3600f).ToString("F1") + " Hour(s)]";
        }


        // A tap value of zero is replaced by the minimum of 0.1.
        if (_tapButton.GoldPerTap == 0)
        {
            _tapButton.GoldPerTap = 0.1f;
        }
        // A tap multiplier of zero is replaced by 2.
        if (_tapButton.HellGotLooseTapMultiplier == 0)
        {
            _tapButton.HellGotLooseTapMultiplier = 2;
        }



    //SET THE COST OF ITEMS IN A SAFE POSITION IN CASE OF ANY ERROR ON CALCULATING LOAD DATA

        if (ZombieUpgrade[0].GetComponent<UpgradeTap>().cost == 0)
        {
            // A restored cost of zero is replaced by this slot's fixed starting cost; nonzero
            // saved costs are kept as loaded.
            ZombieUpgrade[0].GetComponent<UpgradeTap>().cost = 10;
        }
        if (ZombieUpgrade[1].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[1].GetComponent<UpgradeTap>().cost = 30;
        }
        if (ZombieUpgrade[2].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[2].GetComponent<UpgradeTap>().cost = 500;
        }
        if (ZombieUpgrade[3].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[3].GetComponent<UpgradeTap>().cost = 1000;
        }
        if (ZombieUpgrade[4].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[4].GetComponent<UpgradeTap>().cost = 5000;
        }
        if (ZombieUpgrade[5].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[5].GetComponent<UpgradeTap>().cost = 10000;
        }
        if (ZombieUpgrade[6].GetComponent<UpgradeTap>().cost == 0)
        {
            ZombieUpgrade[6].GetComponent<UpgradeTap>().cost = 100000;
        }

        // Harvest starting costs rise steeply from 15 for slot 0 up to 75000000000 for slot 10.
        if (HarvestUpgrade[0].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[0].GetComponent<ItemManager>().cost = 15;
        }
        if (HarvestUpgrade[1].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[1].GetComponent<ItemManager>().cost = 100;
        }
        if (HarvestUpgrade[2].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[2].GetComponent<ItemManager>().cost = 500;
        }
        if (HarvestUpgrade[3].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[3].GetComponent<ItemManager>().cost = 3000;
        }
        if (HarvestUpgrade[4].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[4].GetComponent<ItemManager>().cost = 10000;
        }
        if (HarvestUpgrade[5].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[5].GetComponent<ItemManager>().cost = 40000;
        }
        if (HarvestUpgrade[6].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[6].GetComponent<ItemManager>().cost = 200000;
        }
        if (HarvestUpgrade[7].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[7].GetComponent<ItemManager>().cost = 1666666;
        }
        if (HarvestUpgrade[8].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[8].GetComponent<ItemManager>().cost = 123456789;
        }
        if (HarvestUpgrade[9].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[9].GetComponent<ItemManager>().cost = 4000000000;
        }
        if (HarvestUpgrade[10].GetComponent<ItemManager>().cost == 0)
        {
            HarvestUpgrade[10].GetComponent<ItemManager>().cost = 75000000000;
        }

        // General upgrades start at 1000 and step up by 1000 per slot, ending at 4000 for slot 3.
        if (GeneralUpgrade[0].GetComponent<GeneralUpdater>().cost == 0)
        {
            GeneralUpgrade[0].GetComponent<GeneralUpdater>().cost = 1000;
        }
        if (GeneralUpgrade[1].GetComponent<GeneralUpdater>().cost == 0)
        {
            GeneralUpgrade[1].GetComponent<GeneralUpdater>().cost = 2000;
        }
        if (GeneralUpgrade[2].GetComponent<GeneralUpdater>().cost == 0)
        {
            GeneralUpgrade[2].GetComponent<GeneralUpdater>().cost = 3000;
        }
        if (GeneralUpgrade[3].GetComponent<GeneralUpdater>().cost == 0)
        {
            GeneralUpgrade[3].GetComponent<GeneralUpdater>().cost = 4000;
        }
    }
}
