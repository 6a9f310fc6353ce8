/*
 * Runs the first-level battle tutorial and the comic pop-ups at battle start. onStartBattle queues
 * comics for easy battles and, on level 1 while the first instructions are not yet shown, starts a
 * chain of untimed hints. The build-menu, turret, wave and next-wave callbacks then each clear the
 * current hints, which completes that hint's step, and show the next one. Private flags track
 * progress within one battle, and the saved firstInstructionsShowed flag, set at the next wave,
 * stops the chain for later battles.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleTutorialGUI : TutorialManager {
	public GameObject tutorialPrefab;

	public TutorialHintConfig firstTurretStone;
	public TutorialHintConfig startBattleButton;
	public TutorialHintConfig startWaveButton;
	public TutorialHintConfig secondTurretStone;
	
	public TutorialHintConfig machineGunHint;
	public TutorialHintConfig simpleTowerHint;
	
	public TutorialHintConfig hpBarHint;
	public TutorialHintConfig gearsHint;
	public TutorialHintConfig waveBarHint;
	public TutorialHintConfig pauseHint;
	
	private TutorialSave tutorial;
	
	private bool _firstTurretBuilt; // flag to track state 
	private bool _secondTurretBuilt; // flag to track state 
	private bool _firstStoneOccupied; // flag to track state 
	private bool _secondStoneOccupied; // flag to track state 
	private bool _firstWaveStarted; // flag to track state 
	private bool _secondWaveStarted; // flag to track state

	private TurretPlace place1;
	private TurretPlace place2;
	
	private int _level;
	
	void Start () {
		tutorial = Global.instance.playerManager.tutorial;
	}

	public void onStartBattle (int level, int difficulty, List<Turret.Type> turrets) {
		if (level == 1 && !tutorial.firstInstructionsShowed) {
			// The two turret places are looked up by scene object name only when the level 1
			// tutorial will run; onTurretBuilt compares against them.
			place1 = GameObject.Find("TurretPlace1").GetComponent<TurretPlace>();
			place2 = GameObject.Find("TurretPlace2").GetComponent<TurretPlace>();
		}
		_level = level;

		// Comics show only on difficulty 0 with at least one turret. Images are queued in order:
		// the ant images for level 5, then the trap image, then one image per turret named
		// "tut_img1_turret_" plus the enum name. Levels other than 1 and 5 keep id -1 unless the
		// trap comic is added.
		if (difficulty == 0 && turrets.Count > 0) {
			List<string> sequence = new List<string>();
			int id = -1;
			switch (level) {
			case 1: id = BATTLE_FIRST_TURRETS; break;
			case 5: 
				id = BATTLE_ANTS;
				sequence.Add("tut_img1_dopants_1");
				sequence.Add("tut_img1_dopants_2");
				break;
			}
			// if user have and didnt saw traps this showed
			if (!Global.instance.playerManager.tutorial.trapTutorialShowed) {
				bool hasTrap = false;
				// The inventory can hold null slots, and any non-null entry counts as owning a
				// trap.
				foreach (TrapInInventorySave trapInInventory in Global.instance.playerManager.getTrapsInventory()) {
					if (trapInInventory != null) {
						hasTrap = true;
						break;
					}
				}
				if (hasTrap) {
					// The trap comic replaces the level's id, and the save flag is set now, before
					// the comics are viewed.
					id = BATTLE_TRAPS;
					sequence.Add("tut_img1_traps");
					Global.instance.playerManager.tutorial.trapTutorialShowed = true;
				}
			}

			foreach (Turret.Type turret in turrets) {
				sequence.Add("tut_img1_turret_" + turret);
			}

			showSequenceOfComicses(tutorialPrefab, id, "turrets/", sequence);
		}
		
		if (_level == 1 && !tutorial.firstInstructionsShowed) {
			showHint(firstTurretStone, LocDB.Get("#hint_build_turret"), BATTLE_BUILD_TURRET);
		}
	}
	
	public void onBuildMenuShow () {
		// Clearing first completes the build-turret step before the menu hint replaces it.
		destroyAllHints();
		
		if (_level == 1 && !tutorial.firstInstructionsShowed) {
			if (!_firstTurretBuilt) {
				showHint(machineGunHint, LocDB.Get("#hint_build_machine_gun"), BATTLE_BUILD_MACHINEGUN);
				return;
			}
			
			if (!_secondTurretBuilt) {
				showHint(simpleTowerHint, LocDB.Get("#hint_build_simple_tower"), BATTLE_BUILD_SIMPLE_TOWER);
				return;
			}
		}
	}
	
	public void onTurretBuilt (TurretPlace place) {
		if (_level == 1 && !tutorial.firstInstructionsShowed) {
			// Records which stone got the turret, so the follow-up hint points at the other stone.
			if (place == place1) {
				_firstStoneOccupied = true;
			} else if (place == place2) {
				_secondStoneOccupied = true;
			}
			
			destroyAllHints();
			if (!_firstTurretBuilt) {
				// Whichever branch runs, two builds set both flags. With enough gears for another
				// A01_1, the first build sets _firstTurretBuilt and the second sets
				// _secondTurretBuilt. With too few, the first build sets _secondTurretBuilt and
				// the next sets _firstTurretBuilt. The start hint follows in both cases.
				if (States.State<BattleState>().gears >= Global.instance.findTurretData(Turret.Type.A01_1).chars.buyCost) {
					showHint(_secondStoneOccupied ? firstTurretStone : secondTurretStone, LocDB.Get("#hint_build_turret2"), BATTLE_BUILD_TURRET2);
					_firstTurretBuilt = true;
				} else {
					if (!_secondTurretBuilt) {
						showHint(_secondStoneOccupied ? firstTurretStone : secondTurretStone, LocDB.Get("#hint_build_turret2"), BATTLE_BUILD_TURRET2);
						_secondTurretBuilt = true;
					} else {
						_firstTurretBuilt = true;
					}
				}
			} else if (!_secondTurretBuilt) {
				_secondTurretBuilt = true;
			}
			if (_secondTurretBuilt && _firstTurretBuilt && !_firstWaveStarted) {
				showHint(startBattleButton, LocDB.Get("#hint_tap_to_start"), BATTLE_START_WAVE);
			}
		}
	}
	
	public void onWaveStarted () {
		if (_level == 1) {
			destroyAllHints();
			// Four tip hints appear once on the first wave; only the HP hint carries an id, but
			// as they are timed none completes a tutorial step.
			if (!tutorial.firstInstructionsShowed && !_firstWaveStarted) {
				showHint(hpBarHint, LocDB.Get("#hint_tip_hp_bar"), BATTLE_AFTER_WAVE1, 7);
				showHint(gearsHint, LocDB.Get("#hint_tip_gears"), NONE, 7);
				showHint(waveBarHint, LocDB.Get("#hint_tip_wave_bar"), NONE, 7);
				showHint(pauseHint, LocDB.Get("#hint_tip_pause"), NONE, 7);
				_firstWaveStarted = true;
			}
		}
	}
	
	public void onNextWaveShown () {
		if (_level == 1 && !tutorial.firstInstructionsShowed) {
			destroyAllHints();
			// Shows the speed-up hint once after the first wave, and marks the saved first
			// instructions as done so no later battle repeats the chain.
			if (_firstWaveStarted && !_secondWaveStarted) {
				showHint(startWaveButton, LocDB.Get("#hint_tap_to_speedup"), BATTLE_START_WAVE2);
				_secondWaveStarted = true;
				tutorial.firstInstructionsShowed = true;
			}
		}
	}
}
