// Stand-in for Unity Analytics: prints each custom event instead of sending it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName)
        {
            Console.WriteLine("Analytics: " + customEventName);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = "Analytics: " + customEventName;
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                // Convert.ToString gives "" for null; invariant culture keeps floats like 1.5.
                line += " " + pair.Key + "=" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
            }
            Console.WriteLine(line);
        }
    }
}
