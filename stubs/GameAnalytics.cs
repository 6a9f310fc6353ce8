// Stand-in for the GameAnalytics SDK, a service not reached from here: it records every event it is
// sent, with its values and the custom area set at the time, and prints it.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK {
	public enum GAResourceFlowType { Source, Sink }

	public enum GAProgressionStatus { Start, Complete, Fail }

	public static class GameAnalytics {
		public static List<string> events = new List<string>();

		public static class SettingsGA {
			public static string customArea;

			public static void SetCustomArea (string customArea) {
				SettingsGA.customArea = customArea;
			}
		}

		public static void NewDesignEvent (string eventName) {
			send(eventName);
		}

		public static void NewDesignEvent (string eventName, float eventValue) {
			send(eventName, eventValue);
		}

		public static void NewBusinessEventGooglePlay (string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
			send("business", currency, amount, itemType, itemId, cartType, receipt, signature);
		}

		public static void NewResourceEvent (GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
			send("resource", flowType, currency, amount, itemType, itemId);
		}

		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01, string progression02, int score) {
			send("progression", progressionStatus, progression01, progression02, score);
		}

		public static void SetFacebookId (string facebookId) {
			send("facebookId", facebookId);
		}

		/// <summary>
		/// Records every call as it comes, without the checks the real GameAnalytics SDK makes on
		/// event names and values, so events the SDK would reject still appear here.
		/// </summary>
		static void send (params object[] values) {
			string e = string.Join(" ", values) + " @" + SettingsGA.customArea;
			events.Add(e);
			Debug.Log("GameAnalytics: " + e);
		}
	}
}
