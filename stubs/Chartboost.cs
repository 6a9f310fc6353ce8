// Stand-in for the Chartboost SDK, an ad service not reached from here: it serves no ad and
// remembers which locations it was asked to cache.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation GameOver = new CBLocation { name = "Game Over" };

		public string name;
	}

	public static class Chartboost {
		public static List<CBLocation> cached = new List<CBLocation>();

		public static bool hasInterstitial (CBLocation location) {
			return cached.Contains(location);
		}

		public static void cacheInterstitial (CBLocation location) {
			cached.Add(location);
			Debug.Log("Chartboost: interstitial cached for " + location.name);
		}
	}
}
