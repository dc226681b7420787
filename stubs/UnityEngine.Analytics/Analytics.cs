// Stand-in for Unity Analytics: an event leaves the app as a line of the device log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string eventName, IDictionary<string, object> eventData) =>
            Engine.Device("analytics " + eventName + " " + string.Join(",", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
