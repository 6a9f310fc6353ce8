/*
 * These tests drive the menu states through typed commands and inspect the rendered screen text.
 * The text begins with the bracketed state stack and lists shown objects, dialogs and opened
 * links.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void mainMenuOpensAsksForSignInCachesTheAdOnceAndPlaysTheIntro () {
		string screen = Program.screen();
		Assert.Contains("shown: MainMenuPanel", screen);
		Assert.Contains("Sign-in asked", screen);
		Assert.Contains("Movie intro.mp4", screen);
		// Entering the main menu again still leaves a single cached Chartboost ad.
		type("States Change MainMenuState");
		Assert.Single(Chartboost.cached);
		// After the MainMenu object is hidden, it is shown again only once between 2.8 and 3.0 s
		// of play time have passed.
		GameObject.Find("MainMenu").SetActive(false);
		Assert.DoesNotContain("shown: MainMenu", type("wait 2.8"));
		Assert.Contains("shown: MainMenu", type("wait 0.2"));
	}

	[Fact]
	public void mainMenuPausesForSettingsAndCreditsAndLeavesForTheMap () {
		// Settings hides the menu panel and remembers that it was opened from the main menu. Pop
		// restores the panel.
		Assert.DoesNotContain("MainMenuPanel", type("States onSettingsClick"));
		Assert.True(States.State<PSettingsState>().fromMainMenu);
		Assert.Contains("MainMenuPanel", type("States Pop"));
		Assert.StartsWith("[MainMenuState > PCreditsState]", type("States onCreditsClick"));
		// goToMap leaves MapState alone on the stack.
		Assert.StartsWith("[MapState]", type("States Pop", "States goToMap"));
	}

	[Fact]
	public void debugBuildButtonsResetProgressAndClearTransactions () {
		save.numOfWins = 3;
		type("press Reset player progress");
		Assert.Equal(0, save.numOfWins);
		Assert.Contains("Unibiller: transactions cleared", type("press Clear transactions"));
		// Outside a debug build, no buttons are rendered.
		Debug.isDebugBuild = false;
		Assert.DoesNotContain("button", type("wait 0.1"));
	}

	[Fact]
	public void highRatingIsReportedAndClosesTheDialog () {
		Assert.Contains("shown: RateWindow", type("States Push PRateState"));
		// Rating 4 with level 12 is reported as "rateApp 4 @012". It stores app_rated = 1 and
		// returns to the bare main menu.
		Global.instance.playerManager.playerLevel = 12;
		string screen = type("States onStarClick 4");
		Assert.Equal("rateApp 4 @012", events.Last());
		Assert.Equal(1, PlayerPrefs.GetInt("app_rated", 0));
		Assert.DoesNotContain("RateWindow", screen);
		Assert.StartsWith("[MainMenuState]", screen);
	}

	[Fact]
	public void lowRatingAsksForFeedbackOnThePageOfTheLanguage () {
		// A rating of 3 opens the feedback dialog instead of reporting a rating.
		Assert.Contains("shown: FeedbackDialog", type("States Push PRateState", "States onStarClick 3"));
		string screen = type("States onFeedbackYesClick");
		Assert.Contains("OpenURL http://www.game-studio.example/en/reviews/king-of-bugs", screen);
		Assert.DoesNotContain("RateWindow", screen);
		// The language id "RU" is lowercased into the review link's path.
		LocDB.Instance().curLangID = "RU";
		Assert.Contains("/ru/reviews/", type("States Push PRateState", "States onStarClick 1", "States onFeedbackYesClick"));
		Assert.DoesNotContain("RateWindow", type("States Push PRateState", "States onStarClick 1", "States onFeedbackNoClick"));
		Assert.DoesNotContain("RateWindow", type("States Push PRateState", "States onSkipClick"));
		// After these low-rating and skip paths, app_rated reads 1.
		Assert.Equal(1, PlayerPrefs.GetInt("app_rated", 0));
	}
}
