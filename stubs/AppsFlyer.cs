// Stand-in for the AppsFlyer SDK, a service not reached from here: it records every event it is
// sent, with its values, and prints it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AppsFlyer {
	public static List<string> events = new List<string>();

	public static void trackRichEvent (string eventName, Dictionary<string, string> eventValues) {
		string e = eventName + " " + string.Join(" ", eventValues.Select(value => value.Key + "=" + value.Value));
		events.Add(e);
		Debug.Log("AppsFlyer: " + e);
	}
}
