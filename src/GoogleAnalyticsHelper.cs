/*
 * Exposes Google Analytics calls as static methods by copying the inspector-assigned tracker into
 * a static field in Awake. The statics work only after an instance has woken. Each forwards its
 * arguments unchanged, apart from fixed screen and exception texts.
 */
using UnityEngine;

public class GoogleAnalyticsHelper : MonoBehaviour {
	public GoogleAnalyticsV4 GoogleAnalytics;
	
	private static GoogleAnalyticsV4 googleAnalytics;

	void Awake()
	{
		if( GoogleAnalytics == null ) {
			Debug.Log("Error load Google Analytics!");
		}
		// The field is assigned even when null; the error is only logged.
		googleAnalytics = GoogleAnalytics;
	}
	
	public static void logScreen() {
		googleAnalytics.LogScreen("Menu");
	}
	
	public static void logEvent(string category, string action, string descript, long value = 0) {
		googleAnalytics.LogEvent(category, action, descript, value);
	}
	
	public static void logException() {
		// false marks the exception as not fatal.
		googleAnalytics.LogException("Description", false);
	}
	
	public static void logItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode) {
		googleAnalytics.LogItem(transID, name, sku, category, price, quantity, currencyCode);
	}
	
	public static void logSocial(string socialNetwork, string action, string socialTarget) {
		googleAnalytics.LogSocial(socialNetwork, action, socialTarget);
	}
	
	public static void logTransaction(string transID, string affil, double revenue, double tax, double shipping, string currencyCode) {
		googleAnalytics.LogTransaction(transID, affil, revenue, tax, shipping, currencyCode);
	}
	
	/// <summary>
	/// An instance method that uses the inspector field directly and sends a fixed 50 ms timing.
	/// </summary>
	public void logTiming() {
		GoogleAnalytics.LogTiming(new TimingHitBuilder()
        .SetTimingCategory("Loading")
        .SetTimingInterval(50) // In milliseconds
        .SetTimingName("AssetBundles")
        .SetTimingLabel("First Load"));
		
	}
	
}
