/*
 * The first instance to wake becomes control and survives scene loads, and any later copy destroys
 * its own object. The result comes back through HandleShowResult, which looks the GameManager up
 * by name only when the ad ends.
 */
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded ad; a finished ad respawns the rider. Kept across scenes.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public static AdsManager control;

	public string rewardedPlacementId = "rewardedVideo";

	void Awake()
	{
		if (control == null)
		{
			DontDestroyOnLoad(gameObject);
			control = this;
		}
		else if (control != this)
		{
			Destroy(gameObject);
		}
	}

	public void ShowRewardedAd()
	{
		// When the placement is not ready, nothing is shown and HandleShowResult is never called.
		if (Advertisement.IsReady(rewardedPlacementId))
		{
			Advertisement.Show(rewardedPlacementId, new ShowOptions { resultCallback = HandleShowResult });
		}
	}

	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().SuccessfulRespawn();
		}
		else
		{
			Debug.Log("Rewarded ad " + result);
		}
	}
}
