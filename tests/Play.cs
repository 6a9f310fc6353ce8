using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene and plays it with the lines a player would type.
/// </summary>
public class Play {
	public Play () {
		Program.start();
	}

	protected static string type (params string[] lines) {
		foreach (string line in lines) {
			Program.type(line);
		}
		return Program.screen();
	}

	protected static TutorialSave save { get { return Global.instance.playerManager.tutorial; } }

	protected static List<string> events { get { return GameAnalytics.events; } }
}
