// Stand-in for the web analytics plugin (Analytics and its tracker gua): prints each hit.
using UnityEngine;

public class Analytics : MonoBehaviour
{
	public static string trackingID, appName, appVersion, newLevelAnalyticsEventPrefix;

	public static readonly Tracker gua = new Tracker();

	void Awake()
	{
		Debug.Log("[Analytics] tracking " + trackingID + " for " + appName + " " + appVersion);
	}

	public class Tracker
	{
		public void sendEventHit(string category, string action, string label, int value)
		{
			Debug.Log("[Analytics] event " + category + ": " + action);
		}
	}
}
