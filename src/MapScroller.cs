/*
 * Holds the first map's collider. The example's screen reports when that collider is disabled.
 */
using UnityEngine;

public class MapScroller : MonoBehaviour {
	public BoxCollider firstMapBC;
}
