/*
 * Sends gameplay, purchase and tutorial events to GameAnalytics and, through
 * GoogleAnalyticsHelper, to Google Analytics, plus one AppsFlyer purchase event. Most calls first
 * set the GameAnalytics custom area to the player level padded to three digits. They then send a
 * design event whose name joins parts with colons, which GameAnalytics reads as a hierarchy.
 * PlayerPrefs flags make registration, first payment and each tutorial step report only once per
 * install. init should run after GoogleAnalyticsHelper has woken, since it logs through it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using GameAnalyticsSDK;

public class MixpanelHelper {
	private const string TOKEN = "YOUR_MIXPANEL_TOKEN";

	public MixpanelHelper() {
	}
	
	public static void init() {
		// PlayerPrefs.Save writes the registration flag at once; the login event below fires on
		// every init.
		int alreadyRegistered = PlayerPrefs.GetInt("userAlreadyRegistered", 0);
		if(alreadyRegistered == 0) {
			PlayerPrefs.SetInt("userAlreadyRegistered", 1);
			PlayerPrefs.Save();
			GameAnalytics.NewDesignEvent("userRegister");
			GoogleAnalyticsHelper.logEvent("Design","userRegister", string.Empty);
		}
		GameAnalytics.NewDesignEvent("userLogin");
		GoogleAnalyticsHelper.logEvent("Design","userLogin", string.Empty);
		fbInited();
	}
	
	public static void fbInited() {
		// Sends the Facebook id only when the SDK is initialized and logged in, and otherwise does
		// nothing, so it can be called again after login.
		if(FB.IsInitialized && FB.IsLoggedIn) {
			GameAnalytics.SetFacebookId(FB.UserId);
            GoogleAnalyticsHelper.logSocial("Facebook", "Login", string.Empty);
		}
	}

	public static void openPurchaseWindow(string inapp_id, bool isBank, int player_level) {
		// E.g. player level 7 becomes area "007".
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		GameAnalytics.NewDesignEvent("openPurchaseWindow:" + (isBank ? "anthill" : "battle"));
		GoogleAnalyticsHelper.logEvent("Purchase","openPurchaseWindow:" + (isBank ? "anthill" : "battle"), string.Empty);
	}

	public static void purchaseStart(string inapp_id, string inapp_string, int inapp_amount, int hard_amount, int player_level) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		GameAnalytics.NewDesignEvent("purchaseStart:" + inapp_id);
		GoogleAnalyticsHelper.logEvent("Purchase","purchaseStart:" + inapp_id, string.Empty);
	}

	public static void purchaseMade(string inapp_id, string inapp_type, int inapp_amount, int hard_amount, int player_level, string cart_type, string receipt) {
		// Any exception from the analytics calls is caught and logged, so none leaves this method.
		try {
			userMadePayment();

			GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
			GameAnalytics.NewDesignEvent("purchaseMade:" + inapp_id);
			GoogleAnalyticsHelper.logEvent("Purchase","purchaseMade:" + inapp_id, string.Empty);
			// GameAnalytics business events take the amount in cents, so an inapp_amount of 5 is
			// sent as 500.
			GameAnalytics.NewBusinessEventGooglePlay("USD", inapp_amount * 100, inapp_type, inapp_id, cart_type, receipt, "");

			Dictionary<string, string> eventValues = new Dictionary<string, string>();
			// AppsFlyer receives every value as a string.
			eventValues["af_revenue"]      = inapp_amount.ToString();
			eventValues["af_content_id"]   = inapp_id.ToString();
			eventValues["af_quantity"]     = hard_amount.ToString();
			eventValues["player_level"]    = player_level.ToString();
			AppsFlyer.trackRichEvent ("af_purchase", eventValues);
		} catch(Exception ex) {
			Debug.LogError("MixpanelHelper exception in purchaseMade : " + ex.ToString());
		}
	}

	private static void userMadePayment() {
		int userAlreadyMadePayment = PlayerPrefs.GetInt("userHasBoughtSomething", 0);
		// Reports only the first payment per install, guarded by a PlayerPrefs flag.
		if(userAlreadyMadePayment == 0) {
			PlayerPrefs.SetInt("userHasBoughtSomething", 1);
			PlayerPrefs.Save();
			GameAnalytics.NewDesignEvent("uniquePayingUser");
			GoogleAnalyticsHelper.logEvent("Purchase","uniquePayingUser", string.Empty);
		}
	}

	public static void gameShopPurchaseHard(string item_name, int amount_spent, int player_level, int player_cash) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		GameAnalytics.NewDesignEvent("gameShopPurchaseHard:" + item_name, amount_spent);
		GoogleAnalyticsHelper.logEvent("Purchase","gameShopPurchaseHard:" + item_name, string.Empty, amount_spent);
	}

	public static void gameShopPurchaseSoft(string item_name, string item_type, int amount_spent, int player_level, int player_cash) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		// A negative amount is a sink, and zero or positive is a source; the amount is sent
		// unsigned, e.g. -30 gives a sink of 30 gold.
		GAResourceFlowType _type = amount_spent < 0 ? GAResourceFlowType.Sink : GAResourceFlowType.Source;
		GameAnalytics.NewResourceEvent(_type, "Gold", Mathf.Abs(amount_spent), item_type, item_name);
		GoogleAnalyticsHelper.logEvent("Purchase","gameShopPurchaseSoft:" + item_name  + ":" + item_type, string.Empty, Mathf.Abs(amount_spent));
	}

	public static void deathLevel(int level_id, float time_played, int player_level, bool trueDeath, int waveID) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		// E.g. level 3, wave 12 and trueDeath true give "deathLevel:03:12:death"; false gives
		// "agony" instead.
		string _suffix = trueDeath ? "death" : "agony";
		GameAnalytics.NewDesignEvent("deathLevel:" + formatStepID0(level_id) + ":" + formatStepID0(waveID) + ":" + _suffix);
		GoogleAnalyticsHelper.logEvent("Design","deathLevel:" + formatStepID0(level_id) + ":" + formatStepID0(waveID) + ":" + _suffix, string.Empty);
	}

	public static void completeLevel(int level_id, float time_played, int player_level) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		GameAnalytics.NewDesignEvent("completeLevel:" + formatStepID0(level_id));
		GoogleAnalyticsHelper.logEvent("Design","completeLevel:" + formatStepID0(level_id), string.Empty);
	}

	// progressions
	public static void progressionStart(int world_id, int level_id, int wave_id){
		// These are thin wrappers that pass world and level as strings and the wave as the final
		// int argument.
		trackProgression(GAProgressionStatus.Start, world_id.ToString(), level_id.ToString(), wave_id);
	}
	
	public static void progressionWin(int world_id, int level_id, int wave_id){
		trackProgression(GAProgressionStatus.Complete, world_id.ToString(), level_id.ToString(), wave_id);
	}
	
	public static void progressionFail(int world_id, int level_id, int wave_id){
		trackProgression(GAProgressionStatus.Fail, world_id.ToString(), level_id.ToString(), wave_id);
	}

	private static void trackProgression(GAProgressionStatus status, string world_id, string level_id, int wave_id) {
		GameAnalytics.NewProgressionEvent(status, world_id, level_id, wave_id);
	}

	public static void completeTutor(int next_step_id, float time_played, int player_level) {
		int lastTutorialStepSaved = PlayerPrefs.GetInt("lastTutorialStep", 0);
		// A step is reported only when it is higher than the highest stored one; e.g. with 6
		// stored, step 5 or 6 sends nothing and step 7 sends "completeTutor:07".
		if(lastTutorialStepSaved < next_step_id) {
			PlayerPrefs.SetInt("lastTutorialStep", next_step_id);
			PlayerPrefs.Save();
			GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
			GameAnalytics.NewDesignEvent("completeTutor:" + formatStepID0(next_step_id));
			GoogleAnalyticsHelper.logEvent("Design","completeTutor:" + formatStepID0(next_step_id), string.Empty);
		}
	}

	public static void rateApp(int stars, int player_level) {
		GameAnalytics.SettingsGA.SetCustomArea(formatStepID00(player_level));
		// The star count goes along as the event value.
		GameAnalytics.NewDesignEvent("rateApp", stars);
		GoogleAnalyticsHelper.logEvent("Design","rateApp", string.Empty, stars);
	}

	/// <summary>
	/// Pads to two digits, e.g. 3 becomes "03"; values of 10 and up are left unpadded.
	/// </summary>
	private static string formatStepID0(int step) {
		return step < 10 ? "0" + step.ToString() : step.ToString();
	}

	private static string formatStepID00(int step) {
		// E.g. 7 gives "007", 42 gives "042", and 150 stays "150".
		return step < 10 ? "00" + step.ToString() : 
			(step < 100 ? "0" + step.ToString() : step.ToString());
	}
}
