// Stand-in for the ad service's engine package (UnityEngine.Advertisements): supported here, ready
// once initialised; an ad shown takes the focus, ends at once and answers Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
			Debug.Log("[Advertisement] initialised " + appId);
		}

		public static bool isReady() { return initialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[Advertisement] ad shown");
			if (options.pause) Time.timeScale = 0;
			Engine.Broadcast("OnApplicationFocus", false);
			if (options.resultCallback != null) options.resultCallback(ShowResult.Finished);
			Engine.Broadcast("OnApplicationFocus", true);
		}
	}
}
