/*
 * Snaps a widget to whole pixels, then places it at the offset, so the offset replaces the rounded
 * position.
 */
using UnityEngine;

public class Utils {
	public static void MakePixelPerfect (UIWidget sprite, Vector3 offset) {
		sprite.MakePixelPerfect();
		sprite.transform.localPosition = offset;
	}
}
