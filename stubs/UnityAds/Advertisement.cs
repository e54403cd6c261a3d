// Stands in for Unity Ads (UnityEngine.Advertisements): no video plays here; an ad is ready once
// Initialize has run, and Show reports the video as watched to the end.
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
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId)
		{
			Debug.Log("Advertisement.Initialize: " + gameId);
			isInitialized = true;
		}

		public static bool IsReady() { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show: " + (placementId ?? "default placement"));
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Finished);
		}
	}
}
