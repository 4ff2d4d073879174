/*
 * Shows the player's league name, badge and progress bar, and promotes the league when progress
 * fills the bar. Values come from DataManager.control five seconds after start, are redrawn every
 * frame, and SetProgress writes them back and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.SocialPlatforms;

public class LeageManager : MonoBehaviour
{
    public Sprite[] allImage;
    public string[] allLeagueName;
    public GameObject leageChangePartycalSystem;

    public Image leageProgressBar;
    public Image currentLeage;
    public Text leagueName;

    public int league; 

    public float amount;


    // Start is called before the first frame update
    void Start()
    {
        // Until this runs, league and amount keep their inspector values.
        Invoke("FetchLeagueData", 5.0f);
    }

    void FetchLeagueData()
    {
        league = DataManager.control.playerLegue;
        amount = DataManager.control.leagueProgress;
    }

    // Update is called once per frame
    void Update()
    {
        // League names and images are indexed by league, so 6 and above are not drawn.
        if (league >= 6)
        {
            return;
        }
         leagueName.text = allLeagueName[league];
        currentLeage.sprite = allImage[league];
        leageProgressBar.fillAmount = amount;
    }


    public void SetProgress(float amt)
    {
        // Adds to the saved total; e.g. 0.8 plus 0.3 gives 1.1, which promotes and resets amount
        // to 0 below league 6.
        amount = DataManager.control.leagueProgress;
        league = DataManager.control.playerLegue;
        amount = amount + amt;
        leageProgressBar.fillAmount = amount;
        Debug.Log(amount);
        if (amount >= 1.0f && league < 6)
        {
            league++;
            Social.ReportScore(league, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => 
            {
            });

            // A promotion to league 6 skips the unlock and keeps the overflowing amount.
            if (league < 6)
            {
                ChangeLeage();
                UnlockPlayerDress();
                amount = 0;
            }
        }

        DataManager.control.leagueProgress = amount;
        DataManager.control.playerLegue = league;
        DataManager.control.SaveBinaryData();
    }

    public void ChangeLeage()
    {
        
        AudioManager.instans.playSound("LevelUpFX");
        GameObject.Find("LeagesImage").GetComponent<Animator>().enabled = true;
        leagueName.text = allLeagueName[league];
        currentLeage.sprite = allImage[league];
        leageChangePartycalSystem.SetActive(true);
    }

    public void UnlockPlayerDress()
    {
        for (int i = 0; i < 7; i++)
        {
            // Adds league+1 to each of the first seven collections, skipping those that already
            // hold it.
            if (!DataManager.control.playerDressCollection[i].Contains(league+1))
            {
                DataManager.control.playerDressCollection[i].Add(league+1);
            }
        }
        DataManager.control.SaveBinaryData();
    }

    
}
