/*
 * Names the bundle and the sprite path prefix that ResolutionHelper loads from.
 */
using UnityEngine;

public class SpriteResizable : MonoBehaviour {
	public string spritesPath;
	public AssetBundleType bundleType;
}
