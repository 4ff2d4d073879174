using UnityEngine;

/// <summary>
/// The rider, tagged Player. Stamina drains while pedalling and running out ends the race. The body
/// hitting the ground puts the rider down until GameManager.SuccessfulRespawn.
/// </summary>
public class Player : MonoBehaviour
{
	[HideInInspector]
	public CycleControl cc;
	[HideInInspector]
	public string playerName;

	//100 is full
	public float playerStamina = 100f;
	//stamina spent per second of pedalling
	public float staminaDrain = 1f;

	GameManager gm;
	GameObject panelJoystick;
	GameObject panelPlayerDownMain;
	float startX;

	void Start()
	{
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
		panelJoystick = GameObject.Find("UI_Game/Canvas_Joystick");
		panelPlayerDownMain = GameObject.Find("UI_Game/Canvas_PopUpDialog/Panel_PlayerDownMain");
		startX = transform.position.x;
	}

	void Update()
	{
		if (cc && cc.isMoving && playerStamina > 0)
		{
			playerStamina -= staminaDrain * Time.deltaTime;
			if (playerStamina <= 0)
			{
				playerStamina = 0;
				gm.OutOfStamina();
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// A rider already down does not fall again.
		if (coll.gameObject.tag == "Ground" && cc.canRideable)
		{
			cc.canRideable = false;
			panelJoystick.SetActive(false);
			panelPlayerDownMain.SetActive(true);
			gm.SPPlayerDown();
		}
	}

	//how far the rider came, read by the result screen
	public void SaveDistance()
	{
		float distance = transform.position.x - startX;
		PlayerPrefs.SetFloat("distance", distance);
		Debug.Log("Distance: " + distance);
	}
}
