using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene on an HD debug device and plays it with the lines a player
/// would type.
/// </summary>
public class Play {
	public Play () {
		Screen.height = 1080;
		Debug.isDebugBuild = true;
		Caching.enabled = true;
		Caching.ready = true;
		LocDB.Instance().curLangID = "EN";
		Program.start();
	}

	protected static string type (params string[] lines) {
		foreach (string line in lines) {
			Program.type(line);
		}
		return Program.screen();
	}

	protected static int hints (string screen) {
		return screen.Split('\n').Count(line => line.StartsWith("hint"));
	}

	protected static TutorialSave save { get { return Global.instance.playerManager.tutorial; } }

	protected static List<string> events { get { return GameAnalytics.events; } }

	protected static IEnumerable<string> steps { get { return events.Where(e => e.StartsWith("completeTutor")).Select(e => e.Substring(14, 2)); } }
}
