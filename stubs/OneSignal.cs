// Stand-in for the push notification plugin (OneSignal): prints each call.
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		Debug.Log("[OneSignal] init " + appId);
	}
}
