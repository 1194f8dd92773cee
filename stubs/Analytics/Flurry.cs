// Stand-in for the Flurry analytics SDK: no analytics service can be reached here, so each event
// is written to the log with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public class Flurry
    {
        public static Flurry Instance { get; } = new Flurry();

        public void LogEvent(string eventName, Dictionary<string, string> parameters = null)
        {
            Debug.Log("analytics: " + eventName + (parameters == null ? "" : " (" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + ")"));
        }
    }
}
