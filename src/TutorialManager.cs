/*
 * Base class for the screen tutorial managers. showHint spawns hint bubbles under tutorialPanel at
 * a config object's position, and destroyAllHints removes them and reports the step they stood
 * for. A step is completed only when an untimed hint is cleared, so subclasses clear hints at the
 * next user action to mark the previous step done. Timed hints remove themselves and complete
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  This script tracks tutorial states and spawns
///  hints on different parts of the application 
///  or pop-ups with comics.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public GameObject tutorialPanel;
	public GameObject tutorialComicsPanel;
	public GameObject hintPrefab;
	
	/// <summary>
	/// NONE means no step, and destroyAllHints skips completion for it.
	/// </summary>
	public const int NONE = -1;
	
	public const int MAP_SELECT_FLAG = 1;
	public const int BATTLE_FIRST_TURRETS = 2;
	public const int MAP_START_BATTLE = 3;
	public const int BATTLE_BUILD_TURRET = 4;
	public const int BATTLE_BUILD_MACHINEGUN = 5;
	public const int BATTLE_BUILD_TURRET2 = 6;
	public const int BATTLE_BUILD_SIMPLE_TOWER = 7;
	public const int BATTLE_START_WAVE = 8;
	public const int BATTLE_AFTER_WAVE1 = 9;
	public const int BATTLE_START_WAVE2 = 10;
	public const int MAP_TO_ANTHILL = 6;
	public const int ANTHILL_UPGRADES = 7;
	public const int BATTLE_ANTS = 8;
	public const int BATTLE_TRAPS = 9;

	private int currentId = NONE;
	private List<GameObject> hints; // created hints list
	
	protected void showHint (Transform place, string text, int id) {
		// The target object must carry a TutorialHintConfig.
		showHint(place.gameObject.GetComponent<TutorialHintConfig>(), text, id);
	}
	
	protected void showHint (TutorialHintConfig place, string text, int id) {
		showHint(place, text, id, -1f);
	}
	
	protected void showHint (TutorialHintConfig place, string text, int id, float time) {
		GameObject instance = NGUITools.AddChild(tutorialPanel, hintPrefab);
		instance.transform.position = place.transform.position;
		TutorialHint script = instance.GetComponent<TutorialHint>();
		script.init(place, text);

		if (hints == null) {
			hints = new List<GameObject>();
		}
		// Only the latest tracked hint's id is kept, so an untimed hint shown after another
		// overwrites the step that will be completed.
		
		if (time > 0) {
			// Timed hints are left out of the list, and their id is ignored.
			script.hideAfter(time);
		} else {
			currentId = id;
			hints.Add(instance);
		}
	}

	protected void showSequenceOfComicses (GameObject prefab, int id, string path, List<string> images) {
		// The tutorial state is pushed before it receives the sequence.
		States.Push<PTutorialState>();
		States.State<PTutorialState>().showSequenceOfComicses(prefab, id, path, images);
	}
	
	public void destroyAllHints () {
		if (hints == null || hints.Count == 0) {
			return;
		}
		
		foreach (GameObject hint in hints) {
			if (hint != null) {
				// Hints are hidden through their own animation rather than destroyed outright;
				// entries that were already destroyed are skipped.
				hint.GetComponent<TutorialHint>().hideAfter(0);
			}
		}
		
		hints.Clear();
		// Completes the last untimed hint's step once, then resets, so a second call does nothing.
		if (currentId != NONE) {
			Global.instance.completeTutorial(currentId);
			currentId = NONE;
		}
	}
}
