/*
 * Marks a spot for a hint and the arrow it uses; the hint spawns at this object's position.
 */
using UnityEngine;

public class TutorialHintConfig : MonoBehaviour {
	public TutorialArrowType type;
}
