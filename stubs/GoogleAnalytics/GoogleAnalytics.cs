// Stand-in for the Google Analytics wrapper: screens and events are reported, nothing is sent.
using UnityEngine;

public static class GoogleAnalytics
{
    public static void LogScreen(string title) => Engine.Log("[analytics] GA screen " + title);

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, int value)
    {
        Engine.Log("[analytics] GA event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
