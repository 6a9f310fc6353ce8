/*
 * Runs the main menu state: on entry it finds the scene's MainMenuController, shows its menu,
 * starts achievements, caches a Chartboost game-over interstitial and plays the intro movie in a
 * coroutine. Pausing hides the menu panel and resuming shows it again while the controller is
 * held; OnExit drops that reference. Button handlers push settings or credits on top of this
 * state, or replace it with the map.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;
using ChartboostSDK;

public class MainMenuState : BaseState
{
    //=============================================================================
    // Fields
    //=============================================================================
	private MainMenuController gui = null;
    
    //=============================================================================
    // Life Methods
    //=============================================================================
    public override void OnEnter()
    {
        base.OnEnter();
        
		this.gui = GameObject.FindObjectOfType<MainMenuController>();
		this.gui.mainMenu.SetActive(true);
		
        AchievementsManager.initiate(delegate(bool success){});

        // Caches only when no game-over interstitial is ready, so entering the menu again does not
        // request another one.
        if (!Chartboost.hasInterstitial(CBLocation.GameOver))
        Chartboost.cacheInterstitial(CBLocation.GameOver);

        StartCoroutine(playVideo());
    }
    
    public override void OnExit()
    {
        base.OnExit();
		
		this.gui = null;
    }
    
    //=============================================================================
    // State Methods : Pausing
    //=============================================================================
    public override void OnPaused()
    {
        base.OnPaused();

		this.gui.mainMenuPanel.SetActive(false);
    }
    
    public override void OnResume()
    {
        base.OnResume();
		
		// gui is null after OnExit, so a resume at that point skips the panel.
		if (this.gui != null)
		{
			this.gui.mainMenuPanel.SetActive(true);
		}
    }
    
	void OnGUI()
	{
		// The reset and clear buttons are drawn only in development builds.
		if (Debug.isDebugBuild)
		{
			if (GUILayout.Button("Reset player progress"))
			{
				Global.instance.playerManager.resetPlayer();
			}

			if (GUILayout.Button("Clear transactions"))
			{
				Unibiller.clearTransactions();
			}
		}
	}

	public void onSettingsClick()
	{
		// The flag is set before the push so the settings state knows it was opened from this
		// menu.
		States.State<PSettingsState>().fromMainMenu = true;
		States.Push<PSettingsState>();
	}

	public void onCreditsClick()
	{
		States.Push<PCreditsState>();
	}

	
	public void goToMap()
	{
		States.Change<MapState>();
	}

	IEnumerator playVideo()
	{
		Handheld.PlayFullScreenMovie(this.gui.introVideoPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		// The wait comes from the controller's introDuration, not from the movie ending.
		yield return new WaitForSeconds(gui.introDuration);
		
		this.gui.mainMenu.SetActive(true);
	}
}
