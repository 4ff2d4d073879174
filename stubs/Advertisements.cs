// Stand-in for the Unity Ads service, UnityEngine.Advertisements (not the real ad network): the
// rewarded ad is always ready, plays at once and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Ad '" + placementId + "' played");
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
