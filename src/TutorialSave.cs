/*
 * Plain progress record for the tutorial; its defaults describe a new player, and the managers
 * hold it by reference and change it in place.
 */
using UnityEngine;

public class TutorialSave {	
	public int numOfWins = 0;
	public int numOfLesions = 0;
	public bool secondMapWasOpened = false;
	public bool anthillWasOpened = false;
	public int shopWasOpened = 0;
	/// <summary>
	/// skillsWasOpened and upgradesWasOpened are visit counters, not booleans.
	/// </summary>
	public int skillsWasOpened = 0;
	public int trapsWasOpened = 0;
	public int upgradesWasOpened = 0;
	public bool firstInstructionsShowed = false;
	public bool firstTurretBuilt = false;
	public bool firstWaveStarted = false;
	public bool trapTutorialShowed = false;
	public bool trapTutorialInAnthillShowed = false;
	public bool tutorIsActive = true;
	
	/// <summary>
	/// Starts as an empty list on a new save.
	/// </summary>
	public System.Collections.Generic.List<string> encounteredMonsters = new System.Collections.Generic.List<string>();
}
