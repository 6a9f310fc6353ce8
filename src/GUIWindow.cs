/*
 * Shows or hides a window by setting its GameObject's active flag.
 */
using UnityEngine;

public class GUIWindow : MonoBehaviour {
	public void show () {
		gameObject.SetActive(true);
	}

	public void hide () {
		gameObject.SetActive(false);
	}
}
