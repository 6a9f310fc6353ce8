/*
 * Pop-up that shows one creature's comic image and localized description, both built from a single
 * name. On OK it reports to the tutorial state with no step id and removes itself.
 */
using UnityEngine;

public class BugTutorialComics : MonoBehaviour {
	public UI2DSprite image;
	public SpriteResizable spriteResizable;
	public UILabel info;

	private int id;

	private Vector3 initialImageOffset;

	void Awake() {
		// Saved before init so that MakePixelPerfect can place the image from its original spot.
		initialImageOffset = image.transform.localPosition;
	}

	public void init(string bugName) {
		// E.g. bugName "spider" gives sprite "tut_img1_spider", path "bug info/tut_img1_spider/"
		// and text key "#tut_desc_spider".
		string imageName = "tut_img1_" + bugName;
		string desc = "#tut_desc_" + bugName;

		image.sprite2D.name = imageName;
		spriteResizable.spritesPath = "bug info/" + imageName + "/";
		spriteResizable.bundleType = AssetBundleType.tutorial;
		ResolutionHelper.updateNGUISpriteAtlas(spriteResizable);
		Utils.MakePixelPerfect(image, initialImageOffset);
		// SD art is doubled in scale to fill the same space.
		if(ResolutionHelper.getDefinition() == "SD") {
			image.transform.localScale = new Vector3(2,2,2);
		}
		info.text = LocDB.Get(desc);
	}

	public void onOKClick() {
		States.State<PTutorialState>().onOKClick(TutorialManager.NONE);
		Destroy(gameObject);
	}
}
