/*
 * Picks HD or SD by screen height and loads from the cached bundle the sprite named by spritesPath
 * plus that suffix.
 */
using UnityEngine;

public class ResolutionHelper {
	public const int HD_MIN_HEIGHT = 720;

	public static string getDefinition () {
		// A height of 720 gives "HD"; 719 gives "SD".
		return Screen.height >= HD_MIN_HEIGHT ? "HD" : "SD";
	}

	public static void updateNGUISpriteAtlas (SpriteResizable sr) {
		AssetBundle bundle = Global.instance.resourcesCache.getAssetBundle(sr.bundleType);
		sr.GetComponent<UI2DSprite>().sprite2D = bundle.LoadAsset<Sprite>(sr.spritesPath + getDefinition());
	}
}
