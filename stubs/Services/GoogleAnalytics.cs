// Stand-in for the Google Analytics v4 plugin: events are written to the log instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() => instance;

    /// <summary>
    /// This only writes the event to the log, where the plugin sends it to Google Analytics as an
    /// event hit.
    /// </summary>
    public void LogEvent(EventHitBuilder builder) =>
        Debug.Log("Analytics event: " + builder.category + " / " + builder.action + " / " + builder.label + " / " + builder.value);
}

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
    public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}
