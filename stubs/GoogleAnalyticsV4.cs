// Stand-in for Google Analytics for Unity (GoogleAnalyticsV4), a service not reached from here: the
// tracker records every hit it is sent, with its values, and prints it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public List<string> hits = new List<string>();

	public void LogScreen (string title) {
		send("screen", title);
	}

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) {
		send("event", eventCategory, eventAction, eventLabel, value);
	}

	public void LogException (string exceptionDescription, bool isFatal) {
		send("exception", exceptionDescription, isFatal);
	}

	public void LogItem (string transID, string name, string sku, string category, double price, long quantity, string currencyCode) {
		send("item", transID, name, sku, category, price, quantity, currencyCode);
	}

	public void LogSocial (string socialNetwork, string socialAction, string socialTarget) {
		send("social", socialNetwork, socialAction, socialTarget);
	}

	public void LogTransaction (string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode) {
		send("transaction", transID, affiliation, revenue, tax, shipping, currencyCode);
	}

	public void LogTiming (TimingHitBuilder builder) {
		send("timing", builder.timingCategory, builder.timingInterval, builder.timingName, builder.timingLabel);
	}

	/// <summary>
	/// Hits are only recorded and logged here, whereas the real tracker sends them to Google
	/// Analytics.
	/// </summary>
	void send (params object[] values) {
		string hit = string.Join(" ", values);
		hits.Add(hit);
		Debug.Log("GoogleAnalytics: " + hit);
	}
}

public class TimingHitBuilder {
	public string timingCategory;
	public long timingInterval;
	public string timingName;
	public string timingLabel;

	public TimingHitBuilder SetTimingCategory (string timingCategory) {
		this.timingCategory = timingCategory;
		return this;
	}

	public TimingHitBuilder SetTimingInterval (long timingInterval) {
		this.timingInterval = timingInterval;
		return this;
	}

	public TimingHitBuilder SetTimingName (string timingName) {
		this.timingName = timingName;
		return this;
	}

	public TimingHitBuilder SetTimingLabel (string timingLabel) {
		this.timingLabel = timingLabel;
		return this;
	}
}
