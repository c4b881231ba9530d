// Stands in for the analytics plugin: hit builders for events and screen views, and a tracker
// that writes each hit to the log instead of sending it.
using UnityEngine;

public class EventHitBuilder
{
    private string eventCategory = "";
    private string eventAction = "";

    public string GetEventCategory() { return eventCategory; }
    public string GetEventAction() { return eventAction; }

    public EventHitBuilder SetEventCategory(string value) { eventCategory = value ?? ""; return this; }
    public EventHitBuilder SetEventAction(string value) { eventAction = value ?? ""; return this; }
}

public class AppViewHitBuilder
{
    private string screenName = "";

    public string GetScreenName() { return screenName; }

    public AppViewHitBuilder SetScreenName(string value) { screenName = value ?? ""; return this; }
}

public class GoogleAnalyticsV4
{
    public virtual void LogEvent(EventHitBuilder builder)
    {
        Debug.Log("[GoogleAnalyticsV4] event " + builder.GetEventCategory() + "/" + builder.GetEventAction());
    }

    public virtual void LogScreen(AppViewHitBuilder builder)
    {
        Debug.Log("[GoogleAnalyticsV4] screen " + builder.GetScreenName());
    }
}
