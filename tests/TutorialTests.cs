/*
 * These tests drive the map, battle, anthill, comics and bug-info tutorials through typed
 * commands. They count "hint" lines on the screen and read completed steps from the two-digit
 * numbers in completeTutor events. Progress flags on the tutorial save decide which hints appear.
 * Steps are reported as hints are shown or cleared and as comics close.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : Play {
	[Fact]
	public void mapHintsLeadToTheFirstBattleThenToTheAnthill () {
		// With no wins yet, the map points at the first battle and locks the first map.
		string screen = type("MapTutorial onWorldMapOpened MapScroller");
		Assert.Contains("hint \"Tap the flag to pick your first battle\"", screen);
		Assert.Contains("first map can't be tapped", screen);
		Assert.Contains("hint \"Pick a difficulty and start the battle\"", type("MapTutorial destroyAllHints", "MapTutorial onDifficultyWindowOpened"));
		Assert.Equal(new[] { "01" }, steps);
		// With one win, the map hint switches to the anthill.
		save.numOfWins = 1;
		Assert.Contains("Visit the anthill to grow stronger", type("MapTutorial onWorldMapOpened MapScroller"));
	}

	[Fact]
	public void mapShowsNoHintWithTheTutorialOffOrAfterTheAnthill () {
		// Turning the tutorial off suppresses every map hint. So does an opened anthill after a
		// win.
		save.tutorIsActive = false;
		Assert.Equal(0, hints(type("MapTutorial onWorldMapOpened MapScroller", "MapTutorial onDifficultyWindowOpened")));
		save.tutorIsActive = true;
		save.numOfWins = 1;
		save.anthillWasOpened = true;
		Assert.Equal(0, hints(type("MapTutorial onWorldMapOpened MapScroller", "MapTutorial onDifficultyWindowOpened")));
	}

	[Fact]
	public void firstBattleWalksItsChainOfHints () {
		// Setting 40 gears lets the battle chain run in its intended order.
		States.State<BattleState>().gears = 40;
		string screen = type("BattleTutorial onStartBattle 1 0 A01_1");
		Assert.Contains("comics turrets/tut_img1_turret_A01_1/HD", screen);
		Assert.Contains("Tap the stone to build a turret", screen);
		Assert.Contains("Build a machine gun", type("Comics onSkipClick", "BattleTutorial onBuildMenuShow"));
		Assert.Contains("Tap this stone to build another turret", type("BattleTutorial onTurretBuilt TurretPlace1"));
		Assert.Contains("Build a simple tower", type("BattleTutorial onBuildMenuShow"));
		Assert.Contains("Tap to start the battle", type("BattleTutorial onTurretBuilt TurretPlace2"));
		// One second after the wave starts, four hints are on screen together.
		Assert.Equal(4, hints(type("BattleTutorial onWaveStarted", "wait 1")));
		Assert.Contains("Tap to call the next wave sooner", type("BattleTutorial onNextWaveShown"));
		Assert.True(save.firstInstructionsShowed);
		type("BattleTutorial onWaveStarted");
		// This battle walks steps 02 and 04 through 08, then 10.
		Assert.Equal(new[] { "02", "04", "05", "06", "07", "08", "10" }, steps);
	}

	[Fact]
	public void withoutGearsTheSecondTurretComesFirst () {
		// Here the gears keep their default value. Building on TurretPlace2 first still leads on,
		// and the machine-gun hint appears after a one-second wait.
		type("BattleTutorial onStartBattle 1 0 A01_1", "Comics onSkipClick", "BattleTutorial onBuildMenuShow");
		Assert.Contains("Tap this stone to build another turret", type("BattleTutorial onTurretBuilt TurretPlace2"));
		Assert.Contains("Build a machine gun", type("wait 1", "BattleTutorial onBuildMenuShow"));
		Assert.Contains("Tap to start the battle", type("BattleTutorial onTurretBuilt TurretPlace1"));
	}

	[Fact]
	public void battleComicsShowTrapsOnceAndNoneAboveDifficultyZero () {
		// With a trap in the inventory, level 3 at difficulty 0 opens the traps comic, and closing
		// it completes step 09.
		Assert.Contains("comics turrets/tut_img1_traps/HD", type("set Global playerManager.trapsInventory null,trap", "BattleTutorial onStartBattle 3 0 A01_1"));
		type("Comics onSkipClick");
		Assert.Equal(new[] { "09" }, steps);
		// Once the traps comic has been seen, the same level shows the turret comic. Difficulty 1
		// shows no comic at all.
		Assert.Contains("comics turrets/tut_img1_turret_A01_1/HD", type("BattleTutorial onStartBattle 3 0 A01_1", "Comics onSkipClick", "BattleTutorial onStartBattle 3 0 A01_1"));
		type("Comics onSkipClick");
		Assert.DoesNotContain("comics", type("BattleTutorial onStartBattle 1 1 A01_1"));
	}

	[Fact]
	public void anthillShowsOneHintAtATimeInItsOrder () {
		// With zero wins the anthill shows no hint.
		Assert.Equal(0, hints(type("AnthillTutorial onAnthillOpened")));
		save.numOfWins = 1;
		Assert.Contains("Open the upgrades", type("AnthillTutorial onAnthillOpened"));
		// The upgrades hint completes step 07 once it is cleared and six seconds have passed.
		type("AnthillTutorial onUpgradesOpened", "AnthillTutorial destroyAllHints", "wait 6");
		Assert.Equal(new[] { "07" }, steps);
		Assert.Contains("Open the king's items", type("AnthillTutorial onAnthillOpened"));
		save.skillsWasOpened = 1;
		// After the skills flag is set and a trap is owned, the next hint in line is the traps
		// hint.
		Assert.Contains("Open your traps", type("set Global playerManager.traps trap", "AnthillTutorial destroyAllHints", "wait 1", "AnthillTutorial onAnthillOpened"));
		save.trapTutorialInAnthillShowed = true;
		string screen = type("AnthillTutorial destroyAllHints", "wait 1", "AnthillTutorial onAnthillOpened");
		Assert.Contains("Open the shop", screen);
		// With every earlier flag set, only the shop hint remains, and it appears alone.
		Assert.Equal(1, hints(screen));
	}

	[Fact]
	public void anthillPanelsShowTheirHintsOnlyAtFirst () {
		// The skills panel shows three hints the first time, the armor hint the second time and
		// none after that.
		Assert.Equal(3, hints(type("AnthillTutorial onSkillsOpened")));
		Assert.Contains("Armor keeps the king alive longer", type("wait 6", "AnthillTutorial onSkillsOpened"));
		Assert.Equal(0, hints(type("wait 6", "AnthillTutorial onSkillsOpened")));
		Assert.Equal(2, hints(type("AnthillTutorial onUpgradesOpened")));
		// Upgrades give no hints on their second opening. Traps give none while the player owns no
		// trap.
		Assert.Equal(0, hints(type("wait 6", "AnthillTutorial onUpgradesOpened", "AnthillTutorial onTrapsOpened")));
		Assert.Equal(3, hints(type("set Global playerManager.traps trap", "AnthillTutorial onTrapsOpened")));
		Assert.Equal(0, hints(type("wait 6", "AnthillTutorial onTrapsOpened")));
	}

	[Fact]
	public void hintsPointTheArrowOfTheirPlaceAndClearingCompletesTheLatestStep () {
		// Clearing the hints after the difficulty window completes step 03.
		type("MapTutorial onWorldMapOpened MapScroller", "MapTutorial onDifficultyWindowOpened", "MapTutorial destroyAllHints");
		Assert.Equal(new[] { "03" }, steps);
		// Each location code picks an arrow and a text pivot. For example, "BL" gives ArrowBL with
		// pivot BottomLeft.
		foreach (string[] place in new[] { new[] { "B", "ArrowB", "Bottom" }, new[] { "T", "ArrowT", "Top" }, new[] { "BL", "ArrowBL", "BottomLeft" }, new[] { "BR", "ArrowBR", "BottomRight" } }) {
			string screen = type("MapTutorial destroyAllHints", "wait 1", "set firstLocation type " + place[0], "MapTutorial onWorldMapOpened MapScroller");
			Assert.Contains("hint \"Tap the flag to pick your first battle\", " + place[1] + ", text pivot " + place[2], screen);
		}
	}

	[Fact]
	public void timedHintHidesAfterItsTimeAndIsGoneHalfASecondLater () {
		// The upgrades hint starts hiding between 4.9 and 5.1 s. Both hints still count at 5.4 s
		// and are gone by 5.6 s.
		Assert.DoesNotContain("hiding", type("AnthillTutorial onUpgradesOpened", "wait 4.9"));
		Assert.Contains("hiding", type("wait 0.2"));
		Assert.Equal(2, hints(type("wait 0.3")));
		Assert.Equal(0, hints(type("wait 0.2")));
	}

	[Fact]
	public void comicsWalkTheirImagesAndTheLastCompletesTheStep () {
		// Level 5 shows three images. Only the last one offers OK instead of Next and Skip.
		Assert.Contains("comics turrets/tut_img1_dopants_1/HD x1 \"Ants march along the path to your anthill\" [Next] [Skip]", type("BattleTutorial onStartBattle 5 0 A01_1"));
		Assert.Contains("comics turrets/tut_img1_dopants_2/HD x1 \"Stop them before they reach it\" [Next] [Skip]", type("Comics onNextClick"));
		Assert.Contains("comics turrets/tut_img1_turret_A01_1/HD x1 \"The machine gun fires fast at a single bug\" [OK]", type("Comics onNextClick"));
		Assert.DoesNotContain("comics", type("Comics onSkipClick"));
		// Closing the last image completes step 08 and leaves only MainMenuState on the stack.
		Assert.Equal(new[] { "08" }, steps);
		Assert.IsType<MainMenuState>(States.stack.Single());
	}

	[Fact]
	public void comicsWithoutAStepCompleteNothingAndSDArtIsDoubled () {
		Screen.height = 480;
		// At a screen height of 480, the comic uses SD art at scale x2. Level 2's comic completes
		// no step.
		Assert.Contains("comics turrets/tut_img1_turret_A01_1/SD x2", type("BattleTutorial onStartBattle 2 0 A01_1"));
		type("Comics onSkipClick");
		Assert.Empty(steps);
		Assert.IsType<MainMenuState>(States.stack.Single());
	}

	[Fact]
	public void bugInfoShowsTheBugAndItsOKCompletesNothing () {
		// The wasp's info shows its image and the "#tut_desc_wasp" text. Pressing OK closes it
		// without any step.
		Assert.Contains("bug info bug info/tut_img1_wasp/HD x1 \"#tut_desc_wasp\" [OK]", type("States Push PTutorialState", "BugComics init wasp"));
		Assert.DoesNotContain("bug info", type("BugComics onOKClick"));
		Assert.Empty(steps);
		Assert.IsType<MainMenuState>(States.stack.Single());
	}
}
