/*
 * Player data: tutorial save, level, owned traps and battle slots. A new instance starts at level
 * 1 with empty lists.
 */
using System.Collections.Generic;

public class PlayerManager {
	public TutorialSave tutorial;
	public int playerLevel;
	public List<TrapInInventorySave> traps;
	public List<TrapInInventorySave> trapsInventory;

	public PlayerManager () {
		resetPlayer();
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made by callers alter the player's
	/// data.
	/// </summary>
	public List<TrapInInventorySave> getTraps () {
		return traps;
	}

	/// <summary>
	/// The battle slots; an empty slot is null.
	/// </summary>
	public List<TrapInInventorySave> getTrapsInventory () {
		return trapsInventory;
	}

	public void resetPlayer () {
		tutorial = new TutorialSave();
		playerLevel = 1;
		traps = new List<TrapInInventorySave>();
		trapsInventory = new List<TrapInInventorySave>();
	}
}

public class TrapInInventorySave {
}
