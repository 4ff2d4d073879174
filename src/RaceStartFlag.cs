using UnityEngine;

/// <summary>
/// Attached to Race_Starting_Point. Once triggerSwitch is set, it starts the race countdown that the
/// bots wait for.
/// </summary>
public class RaceStartFlag : MonoBehaviour
{
	[HideInInspector]
	public bool triggerSwitch;

	GameManager gm;

	void Start()
	{
		gm = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void Update()
	{
		if (triggerSwitch && !gm.raceCountDownStarted)
		{
			gm.raceCountDownStarted = true;
			Debug.Log("Race countdown started");
		}
	}
}
