/*
 * Drives the game's menu and confirmation panels: four menu panels are toggled so that opening one
 * closes the others, dismissing the idle panel credits away earnings, and two destructive actions
 * each need two presses. ShowRessurectionPanel counts owned upgrades into UpgradesCount, which
 * ResetProgress turns into a lasting multiplier bonus, so the panel must be shown before the reset
 * is confirmed. ResetProgress writes starting levels and costs for the harvest, zombie and general
 * upgrades and then reloads the Loading scene, while DeleteAllThings wipes PlayerPrefs instead.
 * Start caches the confirm buttons' positions so the Hide methods can undo the swap made on the
 * first press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class MenuController : MonoBehaviour
{

    public GameObject BrainHarvestingMenu;
    public GameObject MenuZombieUpgrade;
    public GameObject MenuOptions;
    public GameObject MenuGeneralUpgrades;
    public GameObject IdlePanel;
    public IdleEngine _idleEngine;
    public TapButton _tapButton;
    public Text TotalBrainsText;
    public GameObject[] HarvestUpgrade;
    public GameObject[] ZombieUpgrade;
    public GameObject[] GeneralUpdate;
    public GameObject ZombieScroll;
    public GameObject HarvestScroll;
    public GameObject RessurectionPanel;
    public GameObject DeletePanel;
    public Text RessurectionValue;
    public Text TotalRessurectionValue;
    private int WarningCount;
    public Button btnOK, btnCancel;
    private Vector3 btnOKlocalPosition, btnCancellocalPosition;
    public Text RessurectionCount;
    public Text CurrentMultiplier;
    private int DeleteCount;
    public Button btnOKDelete, btnCancelDelete;
    private Vector3 btnOKDeletelocalPosition, btnCancelDeletelocalPosition;
    private int UpgradesCount;

    /// <summary>
    /// Each of the four menu methods toggles its own panel and hides the other three, so after any
    /// of these calls at most one of the four stays open.
    /// </summary>
    public void MenuPanelBrainHarvesting()
        {
            BrainHarvestingMenu.SetActive(!BrainHarvestingMenu.activeSelf);
            MenuZombieUpgrade.SetActive(false);
            MenuOptions.SetActive(false);
            MenuGeneralUpgrades.SetActive(false);
        }
        public void MenuPanelZombieUpgrade()
        {
            MenuZombieUpgrade.SetActive(!MenuZombieUpgrade.activeSelf);
            BrainHarvestingMenu.SetActive(false);
            MenuOptions.SetActive(false);
            MenuGeneralUpgrades.SetActive(false);
        }
        public void MenuButtonOptions()
        {
            MenuOptions.SetActive(!MenuOptions.activeSelf);
            MenuZombieUpgrade.SetActive(false);
            BrainHarvestingMenu.SetActive(false);
            MenuGeneralUpgrades.SetActive(false);
        }
        public void MenuButtonGeneralUpgrades()
        {
            MenuGeneralUpgrades.SetActive(!MenuGeneralUpgrades.activeSelf);
            MenuZombieUpgrade.SetActive(false);
            BrainHarvestingMenu.SetActive(false);
            MenuOptions.SetActive(false);
        } 
        void Update()
        {

        }

    /// <summary>
    /// Hides the idle panel if it is shown, credits TotalAwayBrains to Gold and closes all four
    /// menus; the credit is added on every call, whether or not the panel was open.
    /// </summary>
    public void MenuPanelIdle()
    {

        if (IdlePanel.activeSelf)
        {
            IdlePanel.SetActive(false);
        }

        _tapButton.Gold += _idleEngine.TotalAwayBrains;
        BrainHarvestingMenu.SetActive(false);
        MenuZombieUpgrade.SetActive(false);
        MenuOptions.SetActive(false);
        MenuGeneralUpgrades.SetActive(false);
    }

    /// <summary>
    /// Caches the original local positions of the four confirm and cancel buttons so the Hide
    /// methods can put them back after the first-press swap.
    /// </summary>
    void Start()
    {
        btnOKlocalPosition = btnOK.transform.localPosition;
        btnCancellocalPosition = btnCancel.transform.localPosition;
        btnOKDeletelocalPosition = btnOKDelete.transform.localPosition;
        btnCancelDeletelocalPosition = btnCancelDelete.transform.localPosition;

        EasySave save = new EasySave();
        if (save.isSaved("ResCount"))
        {
            RessurectionCount.text = save.LoadInt("ResCount").ToString();
        }
        else
        {
            RessurectionCount.text = "0";
        }

        // With no saved multiplier the display shows the base value of 1, formatted to four
        // decimals like a saved value.
        if (save.isSaved("FinalRessurectionMultiplier"))
        {

            CurrentMultiplier.text = "Current Multiplier = " + save.LoadFloat("FinalRessurectionMultiplier").ToString("F4");

        }
        else
        {
            CurrentMultiplier.text = "Current Multiplier = 1.0000";
        }
    }

    /// <summary>
    /// Two-press confirmation: the first call swaps the OK and Cancel button positions, and only
    /// the second call performs the reset; later calls do nothing until Show or Hide sets
    /// WarningCount back to 0.
    /// </summary>
    public void ResetProgress()
    {
        WarningCount++;
        if (WarningCount == 1)
        {
            btnOK.transform.localPosition = btnCancellocalPosition;
            btnCancel.transform.localPosition = btnOKlocalPosition;
        }
        else if (WarningCount == 2)
        {
            // Resets the play time, brains and tap counters, then writes level 0 and the starting
            // cost for each harvest, zombie and general upgrade key.
            EasySave save = new EasySave();
            save.SaveDateTime("LastPlayTime", DateTime.Now);
            save.SaveFloat("Brains", 0f);
            save.SaveFloat("HellGotLooseTapMultiplier", 2f);
            save.SaveFloat("HellTapCount", 0);
            
            
            save.SaveInt("HarvestUpgrade01", 0);
            save.SaveInt("HarvestUpgrade02", 0);
            save.SaveInt("HarvestUpgrade03", 0);
            save.SaveInt("HarvestUpgrade04", 0);
            save.SaveInt("HarvestUpgrade05", 0);
            save.SaveInt("HarvestUpgrade06", 0);
            save.SaveInt("HarvestUpgrade07", 0);
            save.SaveInt("HarvestUpgrade08", 0);
            save.SaveInt("HarvestUpgrade09", 0);
            save.SaveInt("HarvestUpgrade10", 0);
            save.SaveInt("HarvestUpgrade11", 0);
            
            save.SaveFloat("HarvestUpgrade01Cost", 15f);
            save.SaveFloat("HarvestUpgrade02Cost", 100f);
            save.SaveFloat("HarvestUpgrade03Cost", 500f);
            save.SaveFloat("HarvestUpgrade04Cost", 3000f);
            save.SaveFloat("HarvestUpgrade05Cost", 10000f);
            save.SaveFloat("HarvestUpgrade06Cost", 40000f);
            save.SaveFloat("HarvestUpgrade07Cost", 200000f);
            save.SaveFloat("HarvestUpgrade08Cost", 1666666f);
            save.SaveFloat("HarvestUpgrade09Cost", 123456790f);
            save.SaveFloat("HarvestUpgrade10Cost", 4000000000f);
            save.SaveFloat("HarvestUpgrade11Cost", 75000000000f);
            
            save.SaveInt("ZombieUpgrade01", 0);
            save.SaveInt("ZombieUpgrade02", 0);
            save.SaveInt("ZombieUpgrade03", 0);
            save.SaveInt("ZombieUpgrade04", 0);
            save.SaveInt("ZombieUpgrade05", 0);
            save.SaveInt("ZombieUpgrade06", 0);
            save.SaveInt("ZombieUpgrade07", 0);

            save.SaveFloat("ZombieUpgrade01Cost", 10f);
            save.SaveFloat("ZombieUpgrade02Cost", 100f);
            save.SaveFloat("ZombieUpgrade03Cost", 500f);
            save.SaveFloat("ZombieUpgrade04Cost", 1000f);
            save.SaveFloat("ZombieUpgrade05Cost", 5000f);
            save.SaveFloat("ZombieUpgrade06Cost", 10000f);
            save.SaveFloat("ZombieUpgrade07Cost", 100000f);

            save.SaveInt("GeneralUpgrade01", 0);
            save.SaveFloat("GeneralUpgrade01Cost", 1000f);

            save.SaveInt("GeneralUpgrade02", 0);
            save.SaveFloat("GeneralUpgrade02Cost", 2000f);

            save.SaveInt("GeneralUpgrade03", 0);
            save.SaveFloat("GeneralUpgrade03Cost", 3000f);

            save.SaveInt("GeneralUpgrade04", 0);
            save.SaveFloat("GeneralUpgrade04Cost", 4000f);

            // Resets the live tap stats and idle cap on the scene objects and clears both gold
            // displays.
            _tapButton.Gold = 0f;
            _tapButton.GoldPerTap = 0.1f;
            _tapButton.OriginalTapPower = 0.1f;
            _idleEngine.MaxIdleTime = 3600;
            _tapButton.goldDisplay.text = CurrencyConvertor.Instance.GetCurrencyIntoString(0f, false, false, true);
            _tapButton.goldPerTapDisplay.text = CurrencyConvertor.Instance.GetCurrencyIntoString(0f, false, true,false);



            save.SaveInt("FirstTime", 0);
            // UpgradesCount comes from ShowRessurectionPanel; each 1000 upgrades add 1 to the
            // stored multiplier, which starts at 1 when absent, so a saved 1.2 plus 300 upgrades
            // gives 1.5.
            float Multiplier = UpgradesCount/1000f;
            float savedMultiplier = 1f;
            if (save.isSaved("FinalRessurectionMultiplier"))
            {
                savedMultiplier = save.LoadFloat("FinalRessurectionMultiplier");
            }
            save.SaveFloat("FinalRessurectionMultiplier", savedMultiplier + Multiplier);


            // Increments the resurrection count before switching to the Loading scene.
            int resurrectionCount = save.LoadInt("ResCount");
            save.SaveInt("ResCount", resurrectionCount + 1);

            SceneManager.LoadScene("Loading");
        }
    }

    /// <summary>
    /// Resets the confirmation state and totals the count of every harvest, zombie and general
    /// upgrade for ResetProgress to use; each array element must carry the component read here.
    /// </summary>
    public void ShowRessurectionPanel()
    {

        WarningCount = 0;
        UpgradesCount = 0;
        if (RessurectionPanel.activeSelf==false){
        RessurectionPanel.SetActive(true);}

        for (int i = 0; i < HarvestUpgrade.Length; i++)
        {
            UpgradesCount += HarvestUpgrade[i].GetComponent<ItemManager>().count;

        }

        for (int i = 0; i < ZombieUpgrade.Length; i++)
        {
            UpgradesCount += ZombieUpgrade[i].GetComponent<UpgradeTap>().count;

        }

        for (int i = 0; i < GeneralUpdate.Length; i++)
        {
            UpgradesCount += GeneralUpdate[i].GetComponent<GeneralUpdater>().count;

        }
        EasySave save = new EasySave();
        float savedMultiplier = 1f;
        if (save.isSaved("FinalRessurectionMultiplier"))
        {
             savedMultiplier = save.LoadFloat("FinalRessurectionMultiplier");
        }
            // Shows the bonus as a percentage, so 250 upgrades gives 25.00 %, and the total line
            // shows the multiplier that ResetProgress would save.
            RessurectionValue.text = (UpgradesCount / 1000f * 100f).ToString("F2") + " %" ;
            TotalRessurectionValue.text =  "Accumulative ressurection multiplier: " + (savedMultiplier + UpgradesCount/1000f).ToString("F4");
    }

    /// <summary>
    /// Undoes the button swap and clears WarningCount and UpgradesCount, so a later ResetProgress
    /// call starts over from the first warning.
    /// </summary>
    public void HideRessurectionPanel()
    {

        WarningCount = 0;
        UpgradesCount = 0;
        btnOK.transform.localPosition = btnOKlocalPosition;
        btnCancel.transform.localPosition = btnCancellocalPosition;
        RessurectionPanel.SetActive(false);
    }

    /// <summary>
    /// Uses the same two-press scheme as ResetProgress, but the second press calls
    /// PlayerPrefs.DeleteAll, clearing every stored preference key, before loading the Loading
    /// scene.
    /// </summary>
    public void DeleteAllThings()
    {
        DeleteCount++;
        if (DeleteCount == 1)
        {
            btnOKDelete.transform.localPosition = btnCancelDeletelocalPosition;
            btnCancelDelete.transform.localPosition = btnOKDeletelocalPosition;
        }
        else if (DeleteCount == 2)
        {

            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("Loading");
        }
    }


    /// <summary>
    /// Resets DeleteCount but leaves the button positions as they are; HideDeletePanel is what
    /// restores them.
    /// </summary>
    public void ShowDeletePanel()
    {
        if (DeletePanel.activeSelf == false)
        {
            DeletePanel.SetActive(true);
        }
        DeleteCount = 0;

    }

    public void HideDeletePanel()
    {

        DeleteCount = 0;
        btnOKDelete.transform.localPosition = btnOKDeletelocalPosition;
        btnCancelDelete.transform.localPosition = btnCancelDeletelocalPosition;
        DeletePanel.SetActive(false);
    }
    #region Button Actions
    /// <summary>
    /// Opens the game's store page through Application.OpenURL.
    /// </summary>
    public void RateGame()
    {
        Application.OpenURL("market://details?id=ralnedor.games.zombie_master_idle_clicker_tap");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Stores the Level key as Game before switching to the Map scene.
    /// </summary>
    public void LoadMap()
    {
        EasySave save = new EasySave();
        save.SaveString("Level","Game");
        SceneManager.LoadScene("Map");
    }
    #endregion


}
