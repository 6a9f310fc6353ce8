/*
 * Shows world-map hints while the tutorial is active. Before the first win it points at the first
 * location, then at the battle start in the difficulty window. After exactly one win it points at
 * the anthill until the anthill is opened.
 */
using UnityEngine;

public class MapTutorialManager : TutorialManager {
	public Transform firstLocation;
	public Transform anthillButton;
	public Transform startBattle;
	
	public void onWorldMapOpened (MapScroller map) {	
		TutorialSave tutorial = Global.instance.playerManager.tutorial;
		
		if (tutorial.tutorIsActive) {
			if (tutorial.numOfWins == 0) {
				showHint(firstLocation, LocDB.Get("#hint_start_battle"), MAP_SELECT_FLAG);
				map.firstMapBC.enabled = false;
				return;
			} 
		
			// With two or more wins, no map hint appears.
			if (tutorial.numOfWins == 1 && !tutorial.anthillWasOpened) {
				showHint(anthillButton, LocDB.Get("#hint_go_to_anthill"), MAP_TO_ANTHILL);
				return;
			}
		}
	}

	public void onDifficultyWindowOpened () {
		TutorialSave tutorial = Global.instance.playerManager.tutorial;
		
		if (tutorial.tutorIsActive && tutorial.numOfWins == 0) {
			showHint(startBattle, LocDB.Get("#hint_select_difficulty"), MAP_START_BATTLE);
			return;
		}	
	}
}
