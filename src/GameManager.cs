/*
 * Runs one race scene: at start it reads saved settings, attaches the cycle prefab named in
 * PlayerPrefs to the player object, and wires that cycle into the player and input components.
 * Each frame it retries starting the race until both ready flags are set, and it handles the
 * keyboard shortcuts for pause, start and leaving. Pause and resume show or hide the in-game menu
 * and set Time.timeScale. Every scene change stores its target in the "sceneToLoad" preference and
 * then loads the loading scene. The respawn, stamina and player-down handlers switch UI panels,
 * some of them after an Invoke delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour 
{

	public Toggle toggleGameMusic;
	public Toggle toggleGameAudio;

	[HideInInspector]
	public bool isPlayerReady;
	/// <summary>
	/// Public so it can be set from outside this class; StartRace needs it true together with
	/// isPlayerReady.
	/// </summary>
	[HideInInspector]
	public bool isBotReady;
	[HideInInspector]
	public bool raceStarted;
	[HideInInspector]
	public bool raceCountDownStarted;

	public string cycleId;

	GameObject canvasInGameMenu;
	GameObject panelJoystick;
	GameObject panelPlayerDown;
	GameObject panelPlayerDownMain;
	GameObject panelOutOfStamina;

	GameObject player;

	bool gamePaused;
	[HideInInspector]
	public bool isRespawnCounterStop;

	Player playerScript;
	CycleControl cycleScript;

	// Use this for initialization
	void Start () 
	{
		isPlayerReady = false;
		isBotReady = false;
		raceStarted = false;
		raceCountDownStarted = false;
		isRespawnCounterStop = false;

		// Finds the UI objects that the pause and respawn handlers use; those handlers hit null
		// references if this has not run.
		InitEverything();

		// With nothing saved, the prefab loaded is Prefabs/Cycles/Cycle_C1.
		string playerCycleChoose = PlayerPrefs.GetString("playerChoosedCycle", "C1");
		PlayerSetup("1", playerCycleChoose);

		panelOutOfStamina = GameObject.Find("UI_Game/Canvas_PopUpDialog/Panel_Out_Of_Stamina");

		// The music swap happens only when an AudioManager instance exists.
		if(AudioManager.instans)
		{
			AudioManager.instans.stopSound("BG Music");
			AudioManager.instans.playSound("In Game BG Music");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checked every frame until both sides are ready; once raceStarted is true, StartRace is
		// no longer called.
		if(!raceStarted)
		{
			StartRace();
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!gamePaused)
			{
				PauseGame();
			}
			else
			{
				ResumeGame();
			}
			
		}

		// GetKey is true on every frame the key is held, so the flag is set again each of those
		// frames.
		if(Input.GetKey(KeyCode.P))
		{
			RaceStartFlag startActivationFlag = GameObject.FindGameObjectWithTag("RaceStartFlag").GetComponent<RaceStartFlag>();
			startActivationFlag.triggerSwitch = true;
		}

		if(Input.GetKey(KeyCode.R))
		{
			// The time scale is reset first, so a game that was paused does not carry a frozen
			// time scale into the next scene.
			Time.timeScale = 1;
			PlayerPrefs.SetString("sceneToLoad", "MainMenu");
			SceneManager.LoadScene("LoadingScreen");
		}
	}

	/// <summary>
	/// If no object is tagged Player, nothing is set up and isPlayerReady stays false, so the race
	/// never starts.
	/// </summary>
	void PlayerSetup(string charecterId, string cycleId)
	{
		player = GameObject.FindGameObjectWithTag("Player");

		GameObject cyclePrefab = (GameObject)Resources.Load("Prefabs/Cycles/Cycle_" + cycleId, typeof(GameObject));

		string playerName = DataManager.control.playerName;

		if(player)
		{
			GameObject playerCycle = Instantiate(cyclePrefab) as GameObject;
			playerCycle.transform.parent = player.transform;

			HingeJoint2D joint = player.GetComponent<HingeJoint2D>();
			Rigidbody2D bodyRB2D = playerCycle.GetComponentInChildren<Rigidbody2D>();
			// The player's hinge is joined to the first Rigidbody2D found in the new cycle's
			// hierarchy.
			joint.connectedBody = bodyRB2D;

			playerScript = player.GetComponent<Player>();
			cycleScript = playerCycle.GetComponent<CycleControl>();

			float cycleGravityScale = PlayerPrefs.GetFloat("gravityScale", 5.0f);
			cycleScript.SetGravityScale(cycleGravityScale);

			playerScript.cc = cycleScript;
			playerScript.playerName = playerName;

			OpCycleControl opCycleControl = playerCycle.GetComponent<OpCycleControl>();
			// The player's own cycle runs with its OpCycleControl component turned off.
			opCycleControl.enabled = false;


			InputManager inputManager = GameObject.Find("InputManager").GetComponent<InputManager>();
			inputManager.cc = cycleScript;

			isPlayerReady = true;
		}
	}
	

	void StartRace()
	{
		if(isPlayerReady && isBotReady)
		{
			RaceStartFlag startActivationFlag = GameObject.Find("Race_Starting_Point").GetComponent<RaceStartFlag>();
			startActivationFlag.triggerSwitch = true;
			raceStarted = true;
		}
	}

	void InitEverything()
	{
		gamePaused = false;

		panelJoystick = GameObject.Find("UI_Game/Canvas_Joystick");
		panelPlayerDown = GameObject.Find("UI_Game/Canvas_PopUpDialog/Panel_PlayerDown");
		panelPlayerDownMain = GameObject.Find("UI_Game/Canvas_PopUpDialog/Panel_PlayerDownMain");
		canvasInGameMenu = GameObject.Find("UI_Game/Canvas_InGameMenu");
		canvasInGameMenu.SetActive(false);

		float gameMusicStatus = PlayerPrefs.GetFloat("gameMusicSts", 1.0f);
		float gameAudStatus = PlayerPrefs.GetFloat("gameAudioSts", 1.0f);

		// A stored value of 0 or below turns the toggle off; the default of 1 leaves it on.
		if(gameMusicStatus > 0)
		{
			toggleGameMusic.isOn = true;
		}
		else
		{
			toggleGameMusic.isOn = false;
		}

		if(gameAudStatus > 0)
		{
			toggleGameAudio.isOn = true;
		}
		else
		{
			toggleGameAudio.isOn = false;
		}
	}

	public void PauseGame()
	{
		AudioManager.instans.playSound("Button Press");
		canvasInGameMenu.SetActive(true);
		gamePaused = true;
		// A time scale of 0 also holds Invoke delays, such as those in OutOfStamina, until the
		// game resumes.
		Time.timeScale = 0;
	}

	public void ResumeGame()
	{
		
		canvasInGameMenu.SetActive(false);
		gamePaused = false;
		Time.timeScale = 1;
	}

	public void RestartGame()
	{
		Time.timeScale = 1;
		string sceneName = SceneManager.GetActiveScene().name;
		PlayerPrefs.SetString("sceneToLoad", sceneName);
		SceneManager.LoadScene("LoadingScreen");
	}

	public void Respawn()
	{
		isRespawnCounterStop = true;

		AdsManager.control.ShowRewardedAd();
	}


	public void SuccessfulRespawn()
	{
		isRespawnCounterStop = false;
		AudioManager.instans.playSound("In Game BG Music");

		cycleScript.canRideable = true;
		// Stamina is refilled, the cycle body is set upright, and the player is lifted 12 units,
		// for example from y 3 to y 15.
		playerScript.playerStamina = 100f;

		Transform playerTransform = playerScript.transform;
		Transform cycleTransform = cycleScript.transform.Find("Body");

		if(cycleTransform)
		{
			cycleTransform.rotation = Quaternion.Euler(0, 0, 0);
		}


		playerTransform.position = new Vector3(playerTransform.position.x, playerTransform.position.y + 12f, playerTransform.position.z);

		panelJoystick.SetActive(true);
		panelPlayerDown.SetActive(false);
		panelPlayerDownMain.SetActive(false);
	}

	public void ExitGame()
	{
		playerScript.SaveDistance();
		Time.timeScale = 1;

		// LoadScene finishes at the end of the frame, so the audio calls below still run.
		EndToResultAction();

		AudioManager.instans.stopSound("In Game BG Music");
		AudioManager.instans.playSound("BG Music");
	}

	public void ButtonActionSetMusic()
	{
		bool gameMusic = toggleGameMusic.isOn;

		if(gameMusic)
		{
			AudioManager.instans.setIndividualVolume("BG Music", 1f);
			AudioManager.instans.setIndividualVolume("In Game BG Music", 1f);
			PlayerPrefs.SetFloat("gameMusicSts", 1f);
		}
		else
		{
			AudioManager.instans.setIndividualVolume("BG Music", 0f);
			AudioManager.instans.setIndividualVolume("In Game BG Music", 0f);
			PlayerPrefs.SetFloat("gameMusicSts", 0f);
		}
	}

	public void ButtonActionSetAudio()
	{
		bool gameAudio = toggleGameAudio.isOn;

		if(gameAudio)
		{
			AudioManager.instans.gameAudioSts = 1f;
			PlayerPrefs.SetFloat("gameAudioSts", 1f);
		}
		else
		{
			AudioManager.instans.gameAudioSts = 0f;
			PlayerPrefs.SetFloat("gameAudioSts", 0f);
		}
	}


	public void OutOfStamina()
	{
		panelOutOfStamina.SetActive(true);
		// After 3 seconds of scaled time, the result screen is loaded through the loading scene.
		Invoke("EndToResultAction", 3f);
	}

	void EndToResultAction()
	{
		PlayerPrefs.SetString("sceneToLoad", "GameResult");
		SceneManager.LoadScene("LoadingScreen");
	}

	public void SPPlayerDown()
	{
		// After 2.5 scaled seconds, the main player-down panel is replaced by the other one.
		Invoke("PlayerDownAction", 2.5f);
	}

	void PlayerDownAction()
	{
		panelPlayerDownMain.SetActive(false);
		panelPlayerDown.SetActive(true);
	}

}
