using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// Drives a CycleControl the way a player would, through Axel and Break, so bots follow the same
/// movement rules as the human rider.
/// </summary>
public class BotBasic : MonoBehaviour 
{
    //this script manages the spown-ed oponents for Bot game mode
    //bot followed same mechanics of cycle movement
    //and this script simply publish commands to resp functions

    //lobby panel name
    public string playerId;
    public string playerName;

    public CycleControl cc;
    private GameManager gm;
    private Text huPlayerName;
    private Rigidbody2D playerRb;

	// Use this for initialization
	void Start () 
	{
        playerRb = GetComponent<Rigidbody2D>();
        huPlayerName = transform.FindChild("Canvas_HeadsUp").GetComponentInChildren<Text>();
        huPlayerName.text = playerName;

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The race starts once both the player and this bot are ready.
        gm.isBotReady = true;
    }

    // Update is called once per frame
    void Update ()
    {
        if (gm.raceStarted)
        {
            Debug.Log("Race Started");
        }

        if (cc)
        {
            huPlayerName.text = playerName;
            // Forced off every frame so CycleControl never runs its human branch for this rider.
            cc.isHumanRider = false;

            // In the air the bot releases throttle and holds brake, so the not-accelerating branch
            // rotates it. On the ground it accelerates. Nothing changes before the countdown
            // starts.
            if (!cc.isGroundedFront && !cc.isGroundedBack)
            {
                if (gm && gm.raceCountDownStarted)
                {
                    cc.Axel(false);
                    cc.Break(true);
                }
                
            }
            else
            {
                if (gm && gm.raceCountDownStarted)
                {
                    cc.Break(false);
                    cc.Axel(true);       
                }
                
            }
        }
	}
}
