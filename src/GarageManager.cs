/*
 * Drives the garage screen, where the player browses bikes on a snapping scroll panel, buys them
 * with coins or gems, upgrades four parts of an owned bike and then starts a race. The scroll
 * rect's current page is the shared index into allCycles, cycleNames and cyclePrices. The bike id
 * found there keys DataManager.control.cycleIds and cycles, whose int arrays hold the four part
 * levels. Start and the page buttons redraw the panel from that data, while the purchase and
 * upgrade handlers change DataManager.control and save it. Race starts store choices in
 * PlayerPrefs and load LoadingScreen; multiplayer goes through MultiplayerController, which is
 * handed this object as its garage listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Every purchase and upgrade handler acts on the bike at ssrScript's current page, so the scroll
/// rect must be found in Start before any button handler runs.
/// </summary>
public class GarageManager : MonoBehaviour, MPGarageListener{

    /// <summary>
    /// An upgrade from level L costs RoundToInt(costBase * costFactor * (L + 1) / 100 * 1000). With
    /// these defaults, level 0 costs 1700 and level 19 costs 34000, and each level adds 1700.
    /// </summary>
    public float costFactor = 0.2f;
    public int costBase = 850;

    #region CycleBuyPriceRate
    //price entries start with c for coins or g for gems, followed by the amount
    public List<string> allCycles = new List<string> { };
    public List<string> cycleNames = new List<string> { };
    /// <summary>
    /// For example, "g50" is read as a price of 50 gems. Any first character other than c shows the
    /// gem icon, but a purchase only goes through for c or g.
    /// </summary>
    public List<string> cyclePrices = new List<string> { };
    #endregion

    /// <summary>
    /// Indexed by part in the order UpgreatWeels, UpgreatChainAndGear, UpgreatBreak and
    /// UpgreatSuspension pass it (0 to 3), which is also the order of the level arrays in cycles;
    /// both text arrays need four entries.
    /// </summary>
    public Text[] bicyclePartsText;
    /// <summary>
    /// Shows the coin cost of the next level, or Completed once the part is at 20.
    /// </summary>
    public Text[] bicyclePartsCostText;

    public GameObject playerOutfits;
    public GameObject playerDummy;

    public GameObject bicycleGaragePanel;

    public GameObject matchmakingPanel;

    [Space(10)]
    public GameObject upgreatAll;
    [Space(10)]
    public GameObject ultraUpgreat;

    /// <summary>
    /// Shown over the part rows when the bike on the page is not owned.
    /// </summary>
    public GameObject panelLockedItem;
    /// <summary>
    /// The coin and gem icons are toggled from the price prefix on page change, and sellPriceTag
    /// gets the number after the prefix.
    /// </summary>
    public GameObject cycleBuyingCurrenceCoin;
    public GameObject cycleBuyingCurrenceGem;
    public Text sellPriceTag;

    public Text coinText;
    public Text gemText;

    public Text neonCycleName;
    public GameObject neonStsAvailable;
    public GameObject neonStsUnavailable;

    /// <summary>
    /// Found by name in Start; its _currentPage decides which bike every handler reads or changes.
    /// </summary>
    ScrollSnapRect ssrScript;

    /// <summary>
    /// raceType, sceneName and sceneNumber are copied from DataManager.control once in Start and
    /// choose the scene that StartMatchMaking and OpenMPGameScene load.
    /// </summary>
    string raceType;
    string sceneName;
    int sceneNumber;

    bool currencyisGems = false;

    // Start is called before the first frame update
    void Start()
    {
        // Sets up the panel for the bike on the scroll rect's starting page. Unlike the page
        // buttons, it does not fill in the price tag or the currency icons.
        PlayerManager.instance.LoadPlayerOutfit();

        raceType = DataManager.control.raceType;
        sceneName = DataManager.control.currentRace;
        sceneNumber = DataManager.control.currentTrackNumber;

        AudioManager.instans.playSound("Garage");

        // GameObject.Find returns null when no active object named Panel_Content exists, and
        // GetComponent would then throw, so the scroll panel must be active when the scene starts.
        ssrScript = GameObject.Find("Panel_Content").GetComponent<ScrollSnapRect>();

        int page = ssrScript._currentPage;
        string selCycle = allCycles[page];
        neonCycleName.text = cycleNames[page];

        neonStsAvailable.SetActive(true);
        neonStsUnavailable.SetActive(false);

        // A bike is owned when its id is in cycleIds, and cycles is then read with the same id, so
        // the two must be kept in step, as OnNewCyclePurchase does.
        if (DataManager.control.cycleIds.Contains(selCycle))
        {
            upgreatAll.SetActive(true);
            panelLockedItem.SetActive(false);

            int currentLvl = DataManager.control.cycles[selCycle][0];
            // At 20 the row shows MAX and Completed instead of a price. For example, level 5 shows
            // 5/20 and costs 850 * 1.2 / 100 * 1000 = 10200.
            if (currentLvl < 20)
            {
                bicyclePartsText[0].text = currentLvl + "/20";

                float costPercentage = costFactor * (currentLvl + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[0].text = "" + roundedValue;


            }
            else
            {
                bicyclePartsCostText[0].text = "Completed";
                bicyclePartsText[0].text = "MAX";
            }

            // The other three parts repeat the same level and cost rule, each with its own array
            // index.
            int currentLvl_chain = DataManager.control.cycles[selCycle][1];
            if (currentLvl_chain < 20)
            {
                bicyclePartsText[1].text = currentLvl_chain + "/20";

                float costPercentage = costFactor * (currentLvl_chain + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[1].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[1].text = "Completed";
                bicyclePartsText[1].text = "MAX";
            }

            int currentLvl_break = DataManager.control.cycles[selCycle][2];
            if (currentLvl_break < 20)
            {
                bicyclePartsText[2].text = currentLvl_break + "/20";

                float costPercentage = costFactor * (currentLvl_break + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[2].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[2].text = "Completed";
                bicyclePartsText[2].text = "MAX";
            }

            int currentLvl_suspension = DataManager.control.cycles[selCycle][3];
            if (currentLvl_suspension < 20)
            {
                bicyclePartsText[3].text = currentLvl_suspension + "/20";

                float costPercentage = costFactor * (currentLvl_suspension + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[3].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[3].text = "Completed";
                bicyclePartsText[3].text = "MAX";
            }
        }
        else
        {
            panelLockedItem.SetActive(true);
            upgreatAll.SetActive(false);
            neonStsAvailable.SetActive(false);
            neonStsUnavailable.SetActive(true);

            // A locked bike shows the cost with factor 2, as on page change: 850 * 0.4 / 100 * 1000
            // = 3400 for every part.
            float costPercentage = costFactor * 2;
            float cost = (costBase * costPercentage / 100) * 1000;
            int roundedValue = Mathf.RoundToInt(cost);

            // Rows show 1/20 because OnNewCyclePurchase starts each part at level 1, so 3400 is
            // also the first upgrade price right after buying.
            bicyclePartsText[0].text = "1/20";
            bicyclePartsCostText[0].text = "" + roundedValue;

            bicyclePartsText[1].text = "1/20";
            bicyclePartsCostText[1].text = "" + roundedValue;

            bicyclePartsText[2].text = "1/20";
            bicyclePartsCostText[2].text = "" + roundedValue;

            bicyclePartsText[3].text = "1/20";
            bicyclePartsCostText[3].text = "" + roundedValue;
        }
       

    }

    /// <summary>
    /// Rewrites both currency labels every frame, so spending in the purchase and upgrade handlers
    /// appears without a separate refresh.
    /// </summary>
    private void Update()
    {
        coinText.text = "" + DataManager.control.coin;
        gemText.text = "" + DataManager.control.gems;
    }

    /// <summary>
    /// Only an owned bike can start a race. For an unowned bike, or a raceType other than SP or MP,
    /// only the sound plays.
    /// </summary>
    public void StartMatchMaking()
    {
        AudioManager.instans.playSound("Race Start");
        if (raceType == "SP")
        {
            int page = ssrScript._currentPage;
            string selCycle = allCycles[page];

            if (DataManager.control.cycleIds.Contains(selCycle))
            {
                // The chosen bike id and the target scene are written to PlayerPrefs before
                // LoadingScreen is loaded; for example, sceneName City gives GS_SP_City.
                PlayerPrefs.SetString("playerChoosedCycle", selCycle);
                PlayerPrefs.SetString("sceneToLoad", "GS_SP_" + sceneName);
                SceneManager.LoadScene("LoadingScreen");
            }
            else
            {
                //the selected bicycle is not owned
            }
        }
        else if (raceType == "MP")
        {
            int page = ssrScript._currentPage;
            string selCycle = allCycles[page];

            if (DataManager.control.cycleIds.Contains(selCycle))
            {
                PlayerPrefs.SetString("playerChoosedCycle", selCycle);
                // Registers this object as the controller's garage listener before signing in, so
                // the controller's later callbacks reach StartMultiplayerGame or
                // StartMultiplayerGameWithBot here.
                matchmakingPanel.SetActive(true);
                MultiplayerController.Instance.garageListener = this;
                MultiplayerController.Instance.SignInAndStartMPGame();
            }
            else
            {
                //the selected bicycle is not owned
            }
        }
    }

    /// <summary>
    /// Both listener callbacks open the same scene, so a bot match uses the same track scene as a
    /// match against a player.
    /// </summary>
    public void StartMultiplayerGame()
    {
        OpenMPGameScene();
    }

    public void StartMultiplayerGameWithBot()
    {
        OpenMPGameScene();
    }

    void OpenMPGameScene()
    {
        // The scene name joins sceneName and sceneNumber; for example, City and 3 give
        // GS_MP_City_3.
        PlayerPrefs.SetString("sceneToLoad", "GS_MP_" + sceneName + '_' + sceneNumber);
        SceneManager.LoadScene("LoadingScreen");
    }

    /// <summary>
    /// Returns to MainMenu through LoadingScreen, setting sceneToLoad before the scene change.
    /// </summary>
    public void ButtonActionBack()
    {
        AudioManager.instans.playSound("Button Press");
        PlayerPrefs.SetString("sceneToLoad", "MainMenu");
        SceneManager.LoadScene("LoadingScreen");
    }

    /// <summary>
    /// Redraws the panel for the page after the scroll rect's current page, clamped to the last
    /// index, so on the last page it redraws the same bike. It also sets the price tag and currency
    /// icon, which Start leaves alone.
    /// </summary>
    public void NextButtonAction()
    {
        int page = ssrScript._currentPage + 1;
        // The >= test also catches the last page itself: with 5 bikes, current page 4 gives 5,
        // which is set back to 4.
        if(page >= allCycles.Count - 1)
        {
            page = allCycles.Count - 1;
        }

        string selCycle = allCycles[page];
        neonCycleName.text = cycleNames[page];

        // Remove(1) keeps the first character and Substring(1) keeps the rest, so "c2500" gives c
        // and 2500. int.Parse throws if the rest is not a plain integer.
        string buyType = cyclePrices[page].Remove(1);
        int buyPrice = int.Parse(cyclePrices[page].Substring(1));
        sellPriceTag.text = "" + buyPrice;

        if (buyType == "c")
        {
            cycleBuyingCurrenceCoin.SetActive(true);
            cycleBuyingCurrenceGem.SetActive(false);
        }
        else
        {
            cycleBuyingCurrenceCoin.SetActive(false);
            cycleBuyingCurrenceGem.SetActive(true);
        }

        // Same ownership test and per-part display as Start, with the status lights also set for
        // the owned case.
        if (DataManager.control.cycleIds.Contains(selCycle))
        {
            upgreatAll.SetActive(true);
            panelLockedItem.SetActive(false);
            neonStsAvailable.SetActive(true);
            neonStsUnavailable.SetActive(false);

            int currentLvl = DataManager.control.cycles[selCycle][0];
            if (currentLvl < 20)
            {
                bicyclePartsText[0].text = currentLvl + "/20";

                float costPercentage = costFactor * (currentLvl + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[0].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[0].text = "Completed";
                bicyclePartsText[0].text = "MAX";
            }

            int currentLvl_chain = DataManager.control.cycles[selCycle][1];
            if (currentLvl_chain < 20)
            {
                bicyclePartsText[1].text = currentLvl_chain + "/20";

                float costPercentage = costFactor * (currentLvl_chain + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[1].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[1].text = "Completed";
                bicyclePartsText[1].text = "MAX";
            }

            int currentLvl_break = DataManager.control.cycles[selCycle][2];
            if (currentLvl_break < 20)
            {
                bicyclePartsText[2].text = currentLvl_break + "/20";

                float costPercentage = costFactor * (currentLvl_break + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[2].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[2].text = "Completed";
                bicyclePartsText[2].text = "MAX";
            }

            int currentLvl_suspension = DataManager.control.cycles[selCycle][3];
            if (currentLvl_suspension < 20)
            {
                bicyclePartsText[3].text = currentLvl_suspension + "/20";

                float costPercentage = costFactor * (currentLvl_suspension + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[3].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[3].text = "Completed";
                bicyclePartsText[3].text = "MAX";
            }
        }
        else
        {
            panelLockedItem.SetActive(true);
            upgreatAll.SetActive(false);
            neonStsAvailable.SetActive(false);
            neonStsUnavailable.SetActive(true);

            float costPercentage = costFactor * 2;
            float cost = (costBase * costPercentage / 100) * 1000;
            int roundedValue = Mathf.RoundToInt(cost);

            bicyclePartsText[0].text = "1/20";
            bicyclePartsCostText[0].text = "" + roundedValue;

            bicyclePartsText[1].text = "1/20";
            bicyclePartsCostText[1].text = "" + roundedValue;

            bicyclePartsText[2].text = "1/20";
            bicyclePartsCostText[2].text = "" + roundedValue;

            bicyclePartsText[3].text = "1/20";
            bicyclePartsCostText[3].text = "" + roundedValue;
        }
    }

    /// <summary>
    /// Mirror of NextButtonAction for the page before the current one, clamped at 0, so on the
    /// first page it redraws the first bike.
    /// </summary>
    public void PreviousButtonAction()
    {
        int page = ssrScript._currentPage - 1;
        if (page < 0)
        {
            page = 0;
        }

        string selCycle = allCycles[page];
        neonCycleName.text = cycleNames[page];

        string buyType = cyclePrices[page].Remove(1);
        int buyPrice = int.Parse(cyclePrices[page].Substring(1));
        sellPriceTag.text = "" + buyPrice;

        if (buyType == "c")
        {
            cycleBuyingCurrenceCoin.SetActive(true);
            cycleBuyingCurrenceGem.SetActive(false);
        }
        else
        {
            cycleBuyingCurrenceCoin.SetActive(false);
            cycleBuyingCurrenceGem.SetActive(true);
        }

        if (DataManager.control.cycleIds.Contains(selCycle))
        {
            upgreatAll.SetActive(true);
            panelLockedItem.SetActive(false);
            neonStsAvailable.SetActive(true);
            neonStsUnavailable.SetActive(false);

            int currentLvl = DataManager.control.cycles[selCycle][0];
            if (currentLvl < 20)
            {
                bicyclePartsText[0].text = currentLvl + "/20";

                float costPercentage = costFactor * (currentLvl + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[0].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[0].text = "Completed";
                bicyclePartsText[0].text = "MAX";
            }

            int currentLvl_chain = DataManager.control.cycles[selCycle][1];
            if (currentLvl_chain < 20)
            {
                bicyclePartsText[1].text = currentLvl_chain + "/20";

                float costPercentage = costFactor * (currentLvl_chain + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[1].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[1].text = "Completed";
                bicyclePartsText[1].text = "MAX";
            }

            int currentLvl_break = DataManager.control.cycles[selCycle][2];
            if (currentLvl_break < 20)
            {
                bicyclePartsText[2].text = currentLvl_break + "/20";

                float costPercentage = costFactor * (currentLvl_break + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[2].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[2].text = "Completed";
                bicyclePartsText[2].text = "MAX";
            }

            int currentLvl_suspension = DataManager.control.cycles[selCycle][3];
            if (currentLvl_suspension < 20)
            {
                bicyclePartsText[3].text = currentLvl_suspension + "/20";

                float costPercentage = costFactor * (currentLvl_suspension + 1);
                float cost = (costBase * costPercentage / 100) * 1000;
                int roundedValue = Mathf.RoundToInt(cost);

                bicyclePartsCostText[3].text = "" + roundedValue;
            }
            else
            {
                bicyclePartsCostText[3].text = "Completed";
                bicyclePartsText[3].text = "MAX";
            }
        }
        else
        {
            upgreatAll.SetActive(false);
            panelLockedItem.SetActive(true);
            neonStsAvailable.SetActive(false);
            neonStsUnavailable.SetActive(true);

            float costPercentage = costFactor * 2;
            float cost = (costBase * costPercentage / 100) * 1000;
            int roundedValue = Mathf.RoundToInt(cost);

            bicyclePartsText[0].text = "1/20";
            bicyclePartsCostText[0].text = "" + roundedValue;

            bicyclePartsText[1].text = "1/20";
            bicyclePartsCostText[1].text = "" + roundedValue;

            bicyclePartsText[2].text = "1/20";
            bicyclePartsCostText[2].text = "" + roundedValue;

            bicyclePartsText[3].text = "1/20";
            bicyclePartsCostText[3].text = "" + roundedValue;
        }
    }

    /// <summary>
    /// The four part handlers ignore baseAmount; each passes its fixed part index, and the price
    /// comes from that part's level in UpgreadCyclePart.
    /// </summary>
    public void UpgreatWeels(int baseAmount)
    {
        UpgreadCyclePart(0);
    }
    public void UpgreatChainAndGear(int baseAmount)
    {
        UpgreadCyclePart(1);
    }
    public void UpgreatBreak(int baseAmount)
    {
        UpgreadCyclePart(2);
    }
    public void UpgreatSuspension(int baseAmount)
    {
        UpgreadCyclePart(3);
    }

    /// <summary>
    /// Raises one part of the current bike by one level for coins. The price is taken from the
    /// level before the increment, and the label then moves to the level after it.
    /// </summary>
    public void UpgreadCyclePart(int partNum)
    {
        int page = ssrScript._currentPage;
        string selCycle = allCycles[page];

        if (DataManager.control.cycleIds.Contains(selCycle))
        {
            panelLockedItem.SetActive(false);

            int currentLvl = DataManager.control.cycles[selCycle][partNum];

            // The charge is the shown cost of the next level. For example, level 3 is charged
            // 850 * 0.8 / 100 * 1000 = 6800.
            float costPercentage = costFactor * (currentLvl + 1);
            float cost = (costBase * costPercentage / 100) * 1000;
            int roundedValue = Mathf.RoundToInt(cost);

            // With too few coins, the level, the coins and the labels are all left unchanged.
            if (roundedValue <= DataManager.control.coin)
            {
                if (currentLvl < 20)
                {
                    currentLvl++;
                    bicyclePartsText[partNum].text = currentLvl + "/20";

                    // The shown cost is for the new level; going from 19 to 20 it would be 35700,
                    // but the block below replaces it with Completed.
                    costPercentage = costFactor * (currentLvl + 1);
                    cost = (costBase * costPercentage / 100) * 1000;
                    int nextCost = Mathf.RoundToInt(cost);

                    bicyclePartsCostText[partNum].text = "" + nextCost;

                    if (currentLvl == 20)
                    {
                        bicyclePartsText[partNum].text = "MAX";
                        bicyclePartsCostText[partNum].text = "Completed";
                    }


                    // Coins are deducted and saved here, while the level is written back below and
                    // saved again, so each save must stay after the change it records.
                    DataManager.control.coin -= roundedValue;
                    DataManager.control.SaveBinaryData();

                    // A progress value of 100 marks the achievement as complete; the success flag
                    // passed to the callback is not used.
                    Social.ReportProgress("YOUR_PART_UPGRADE_ACHIEVEMENT_ID", 100.0f, (bool success) => {

                    });
                }
                else if (currentLvl >= 20)
                {
                    currentLvl = 20;
                    bicyclePartsText[partNum].text = "MAX";
                    bicyclePartsCostText[partNum].text = "Completed";
                }
                // Stores the new level in the bike's array in cycles, so page redraws and later
                // upgrades read it.
                DataManager.control.cycles[selCycle][partNum] = currentLvl;
                DataManager.control.SaveBinaryData();
            }
            else
            { 
                //not enough coins
            }
        }
        else
        {
            // For an unowned bike no coins change; only this part's row is reset to the locked
            // display.
            panelLockedItem.SetActive(true);

            float costPercentage = costFactor * 2;
            float cost = (costBase * costPercentage / 100) * 1000;
            int roundedValue = Mathf.RoundToInt(cost);

            bicyclePartsText[partNum].text = "1/20";
            bicyclePartsCostText[partNum].text = "" + roundedValue;
        }
    }

    /// <summary>
    /// Buys the bike on the current page at the price in cyclePrices. Its id is added to cycleIds
    /// with a level array of four 1s in cycles, and with too little currency or another prefix
    /// nothing happens.
    /// </summary>
    public void OnNewCyclePurchase()
    {
        int page = ssrScript._currentPage;
        string selCycle = allCycles[page];

        string buyType = cyclePrices[page].Remove(1);
        int buyPrice = int.Parse(cyclePrices[page].Substring(1));

        if (buyType == "g")
        {
            if (buyPrice <= DataManager.control.gems)
            {
                DataManager.control.cycleIds.Add(selCycle);
                DataManager.control.cycles.Add(selCycle, new int[] { 1, 1, 1, 1 });
                DataManager.control.gems -= buyPrice;
                DataManager.control.SaveBinaryData();

                // Switches the panel to the owned state. The part rows keep their locked text,
                // which already shows 1/20 and the level-1 price of 3400.
                panelLockedItem.SetActive(false);
                neonStsAvailable.SetActive(true);
                neonStsUnavailable.SetActive(false);

                upgreatAll.SetActive(true);
            }
        }
        else if (buyType == "c")
        {
            if (buyPrice <= DataManager.control.coin)
            {
                DataManager.control.cycleIds.Add(selCycle);
                DataManager.control.cycles.Add(selCycle, new int[] { 1, 1, 1, 1 });
                DataManager.control.coin -= buyPrice;
                DataManager.control.SaveBinaryData();

                Social.ReportProgress("YOUR_CYCLE_PURCHASE_ACHIEVEMENT_ID", 100.0f, (bool success) => {

                });

                panelLockedItem.SetActive(false);
                neonStsAvailable.SetActive(true);
                neonStsUnavailable.SetActive(false);

                upgreatAll.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps the bike panel for the outfit screen and its dummy; ClosePlayerOutfit reverses each of
    /// these three toggles.
    /// </summary>
    public void OpenPlayerOutfits()
    {
        bicycleGaragePanel.SetActive(false);
        playerOutfits.SetActive(true);
        playerDummy.SetActive(true);
    }
    public void ClosePlayerOutfit()
    {
        bicycleGaragePanel.SetActive(true);
        playerOutfits.SetActive(false);
        playerDummy.SetActive(false);
    }

    /// <summary>
    /// Sets all four parts of the current bike to 20 for the given amount of gems. It acts only
    /// when every part is below 20, so if any part is already at 20, nothing changes and no gems
    /// are taken.
    /// </summary>
    public void UpgreadAll(int amount)
    {
        if (amount <= DataManager.control.gems) {
            int page = ssrScript._currentPage;
            string selCycle = allCycles[page];

            int currentLvl_weels = DataManager.control.cycles[selCycle][0];
            int currentLvl_chain = DataManager.control.cycles[selCycle][1];
            int currentLvl_break = DataManager.control.cycles[selCycle][2];
            int currentLvl_suspension = DataManager.control.cycles[selCycle][3];

            if (currentLvl_weels < 20 && currentLvl_chain < 20 && currentLvl_break < 20 && currentLvl_suspension < 20)
            {

                for (int i = 0; i < 4; i++)
                {
                    DataManager.control.cycles[selCycle][i] = 20;
                    bicyclePartsText[i].text = "MAX";
                    bicyclePartsCostText[i].text = "Completed";
                }

                DataManager.control.gems -= amount;
                DataManager.control.SaveBinaryData();
            }
        }
    }

    /// <summary>
    /// Leaves matchmaking by returning to MainMenu through LoadingScreen.
    /// </summary>
    public void QuiteMatchMaking()
    {
        PlayerPrefs.SetString("sceneToLoad", "MainMenu");
        SceneManager.LoadScene("LoadingScreen");
    }
}
