using System.Collections.Generic;
using Analytics;

/// <summary>
/// Hands the game's events to the analytics service, with a value, or a key and a value.
/// </summary>
public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

    public void pSetEventStr(string eventName)
    {
        Flurry.Instance.LogEvent(eventName);
    }

    public void pSetEventKeyVal(string eventName, string value)
    {
        pSetEventNameKeyVal(eventName, "value", value);
    }

    public void pSetEventNameKeyVal(string eventName, string key, string value)
    {
        Flurry.Instance.LogEvent(eventName, new Dictionary<string, string> { { key, value } });
    }
}
