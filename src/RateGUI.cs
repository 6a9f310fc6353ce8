/*
 * Holds the rate window and its feedback dialog.
 */
using UnityEngine;

public class RateGUI : MonoBehaviour {
	public GUIWindow window;
	public GUIWindow leaveFeedbackDialog;
}
