/*
 * These tests type MixpanelHelper and GoogleAnalyticsHelper commands and compare three recorded
 * streams: the GameAnalytics event list, the hits kept by the GoogleAnalyticsV4 component and the
 * AppsFlyer event list. Each analytics call can fan out into several entries, or none, depending
 * on its kind. The player level argument always appears as a three-digit "@NNN" suffix. The first
 * two events and hits come before the test's own commands, so they are skipped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AnalyticsTests : Play {
	/// <summary>
	/// Skip(2) drops the two hits recorded before the test typed anything, so the expected arrays
	/// hold only the test's own hits.
	/// </summary>
	static string[] hits () {
		return GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsV4>().hits.Skip(2).ToArray();
	}

	[Fact]
	public void everyMixpanelCallReachesTheServices () {
		// These are twelve commands. In each, the argument before the last group is the player
		// level, here 7.
		type("MixpanelHelper openPurchaseWindow gems true 7", "MixpanelHelper purchaseStart gems pack 5 50 7", "MixpanelHelper purchaseMade gems hard 5 50 7 cart receipt",
			"MixpanelHelper gameShopPurchaseHard bomb 30 7 100", "MixpanelHelper gameShopPurchaseSoft bomb trap -30 7 100", "MixpanelHelper deathLevel 3 60 7 true 12",
			"MixpanelHelper completeLevel 3 60 7", "MixpanelHelper progressionStart 1 3 2", "MixpanelHelper progressionWin 1 3 4", "MixpanelHelper progressionFail 1 4 1",
			"MixpanelHelper completeTutor 4 10 7", "MixpanelHelper rateApp 5 7");
		// purchaseMade fans out into uniquePayingUser, purchaseMade and a business event whose 500
		// is 5 × 100. gameShopPurchaseSoft with −30 becomes a resource Sink of 30. In deathLevel 3
		// 60 7 true 12 the level and the last number are zero-padded to 03 and 12, and true gives
		// "death".
		Assert.Equal(new[] { "openPurchaseWindow:anthill @007", "purchaseStart:gems @007", "uniquePayingUser @007", "purchaseMade:gems @007",
			"business USD 500 hard gems cart receipt  @007", "gameShopPurchaseHard:bomb 30 @007", "resource Sink Gold 30 trap bomb @007", "deathLevel:03:12:death @007",
			"completeLevel:03 @007", "progression Start 1 3 2 @007", "progression Complete 1 3 4 @007", "progression Fail 1 4 1 @007", "completeTutor:04 @007", "rateApp 5 @007" }, events.Skip(2));
		// Progression calls produce no Google Analytics hit, so ten hits remain. The soft
		// purchase's −30 is reported as 30, and rateApp carries its rating 5 as the value.
		Assert.Equal(new[] { "event Purchase openPurchaseWindow:anthill  0", "event Purchase purchaseStart:gems  0", "event Purchase uniquePayingUser  0",
			"event Purchase purchaseMade:gems  0", "event Purchase gameShopPurchaseHard:bomb  30", "event Purchase gameShopPurchaseSoft:bomb:trap  30",
			"event Design deathLevel:03:12:death  0", "event Design completeLevel:03  0", "event Design completeTutor:04  0", "event Design rateApp  5" }, hits());
		// Only purchaseMade reaches AppsFlyer. Revenue 5, content gems, quantity 50 and level 7
		// map onto the af_ fields.
		Assert.Equal(new[] { "af_purchase af_revenue=5 af_content_id=gems af_quantity=50 player_level=7" }, AppsFlyer.events);
	}

	[Fact]
	public void registrationPaymentAndTutorialStepsAreReportedOnce () {
		// The purchase is repeated, and tutorial step 4 is sent again after step 3.
		type("MixpanelHelper init", "MixpanelHelper purchaseMade gems hard 5 50 7 cart receipt", "MixpanelHelper purchaseMade gems hard 5 50 7 cart receipt",
			"MixpanelHelper completeTutor 4 10 7", "MixpanelHelper completeTutor 3 10 7", "MixpanelHelper completeTutor 4 10 7");
		Assert.Single(events, "userRegister @");
		// One userLogin comes from startup and the second from the typed init. userRegister is
		// still recorded only once.
		Assert.Equal(2, events.Count(e => e.StartsWith("userLogin")));
		Assert.Single(events, e => e.StartsWith("uniquePayingUser"));
		// Only the first completeTutor 4 is reported. Neither step 3 nor the repeated 4 adds
		// another event.
		Assert.Single(events, e => e.StartsWith("completeTutor"));
	}

	[Fact]
	public void failingPurchaseReportIsLoggedAndReturns () {
		// A null content id throws inside purchaseMade. The exception is logged as an error
		// instead of escaping, and nothing is sent to AppsFlyer.
		Assert.Contains("Error: MixpanelHelper exception in purchaseMade : System.NullReferenceException", type("MixpanelHelper purchaseMade null hard 5 50 7 cart receipt"));
		Assert.Empty(AppsFlyer.events);
	}

	[Fact]
	public void earningAgonyAndLevelAreasFollowTheirRules () {
		// A positive soft amount (30) makes a Source instead of a Sink. In deathLevel 12 60 123
		// false 3, false gives "agony", the area 3 is padded to 03 and the level 123 gives @123.
		type("MixpanelHelper gameShopPurchaseSoft bomb trap 30 42 100", "MixpanelHelper deathLevel 12 60 123 false 3");
		Assert.Equal(new[] { "resource Source Gold 30 trap bomb @042", "deathLevel:12:03:agony @123" }, events.Skip(2));
	}

	[Fact]
	public void everyGoogleAnalyticsCallReachesTheTracker () {
		// logTiming is typed under the GoogleAnalytics name, not GoogleAnalyticsHelper. The
		// remaining calls pass their arguments through unchanged into the hit text.
		type("GoogleAnalyticsHelper logScreen", "GoogleAnalyticsHelper logEvent Shop open bank 3", "GoogleAnalyticsHelper logException",
			"GoogleAnalyticsHelper logItem t1 gems sku1 Gems 0.99 2 USD", "GoogleAnalyticsHelper logSocial Facebook Like page",
			"GoogleAnalyticsHelper logTransaction t1 store 1.98 0.2 0 USD", "GoogleAnalytics logTiming");
		Assert.Equal(new[] { "screen Menu", "event Shop open bank 3", "exception Description False", "item t1 gems sku1 Gems 0.99 2 USD",
			"social Facebook Like page", "transaction t1 store 1.98 0.2 0 USD", "timing Loading 50 AssetBundles First Load" }, hits());
	}
}
