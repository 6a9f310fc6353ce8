/*
 * Shows the rate window on entry and hides it on exit. A star rating is reported with the player
 * level and marks app_rated in PlayerPrefs.
 */
using UnityEngine;

public class PRateState : BaseState
{
	RateGUI gui;
	
	public override void OnEnter()
	{
		base.OnEnter();

		gui = GameObject.FindObjectOfType<RateGUI>();
		gui.window.show();
	}
	
	public override void OnExit()
	{
		base.OnExit();

		// This guard lets OnExit run safely when OnEnter has not set gui.
		if (gui != null)
		{
			gui.window.hide();
			gui = null;
		}
	}
	
	public void onStarClick(int starID)
	{
		MixpanelHelper.rateApp(starID, Global.instance.playerManager.playerLevel);
		PlayerPrefs.SetInt("app_rated", 1);
		// Example: 5 stars pops at once; 3 stars opens the feedback dialog, whose buttons then
		// pop.
		if (starID >=  4)
		{
			States.Pop();
		}
		else
		{
			gui.leaveFeedbackDialog.show();
		}
	}
	
	public void onSkipClick()
	{
		States.Pop();
	}
	
	public void onFeedbackYesClick()
	{
		gui.leaveFeedbackDialog.hide();
		// The RU language ID picks the Russian review page; any other uses the English one.
		if (LocDB.Instance().curLangID == "RU")
		Application.OpenURL("http://www.game-studio.example/ru/reviews/king-of-bugs");
		else
			Application.OpenURL("http://www.game-studio.example/en/reviews/king-of-bugs");
		States.Pop();
	}
	
	public void onFeedbackNoClick()
	{
		gui.leaveFeedbackDialog.hide();
		States.Pop();
	}
}
