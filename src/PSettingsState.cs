/*
 * A state that adds only a public flag, fromMainMenu.
 */
using UnityEngine;

public class PSettingsState : BaseState {
	public bool fromMainMenu;
}
