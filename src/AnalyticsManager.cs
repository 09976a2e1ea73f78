/*
 * Creates a hidden, scene-persistent object carrying the Analytics component, with its static
 * settings assigned first, and sends event hits through Analytics.gua.
 */
using UnityEngine;

public static class AnalyticsManager {
    private const string AppName = "UpUp";

    public static void Init() {
        GameObject gameObjectInstance = new GameObject("Analytics");
        gameObjectInstance.hideFlags = HideFlags.HideInHierarchy;
        Object.DontDestroyOnLoad(gameObjectInstance);
        Analytics.trackingID = "UA-00000000-0";
        Analytics.appName = AppName;
        Analytics.appVersion = "1.0.0";
        Analytics.newLevelAnalyticsEventPrefix = "UpUp/";      
        gameObjectInstance.AddComponent<Analytics>();
    }

    public static void EventHit(string action, string category = AppName) {
        // With the default category the action gets the app prefix: EventHit("Start") sends
        // category "UpUp", action "UpUp/Start"; any other category leaves the action unchanged.
        if (category == AppName) {
            action = AppName + "/" + action;
        }
        Analytics.gua.sendEventHit(category, action, null, -1);        
    }
}
