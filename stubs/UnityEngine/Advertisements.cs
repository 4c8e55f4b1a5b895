// Stand-in for the Unity Ads service (UnityEngine.Advertisements): not the service; an ad is ready and
// Show reports at once the way the viewer ended it, as the host sets.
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
		// Host: whether an ad is ready, how the next one ends, and how many were shown.
		public static bool ready = true;
		public static ShowResult nextResult = ShowResult.Finished;
		public static int showCount;

		public static bool IsReady(string placementId) { return ready; }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = ready ? nextResult : ShowResult.Failed;
			if (ready) showCount++;
			Debug.Log("[Ads] showing " + placementId + ": " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
