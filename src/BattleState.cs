/*
 * A state that adds only a public integer, gears, to BaseState.
 */
using UnityEngine;

public class BattleState : BaseState {
	public int gears;
}
