/*
 * Scene data for the main menu: its objects, an intro video path and a duration.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject mainMenuPanel;
	public string introVideoPath;
	public float introDuration;
}
