/*
 * Shows a sequence of comics as copies of one prefab, each added under this state's object and
 * filled with the next image name. Next shows the following image. Skip and OK both report
 * completion through Global unless the id is NONE, then pop this state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PTutorialState : BaseState {
	private GameObject prefab;
	private string path;
	private List<string> images;
	private int current;

	public void showSequenceOfComicses (GameObject prefab, int id, string path, List<string> images) {
		this.prefab = prefab;
		this.path = path;
		this.images = images;
		current = 0;
		showComics(id);
	}

	private void showComics (int id) {
		GameObject comics = NGUITools.AddChild(gameObject, prefab);
		// The first argument marks the last image: with 3 images, it is true only when current is
		// 2.
		comics.GetComponent<TutorialComics>().init(current == images.Count - 1, id, path, images[current]);
	}

	public void onNextClick (int id) {
		current++;
		showComics(id);
	}

	public void onSkipClick (int id) {
		onOKClick(id);
	}

	public void onOKClick (int id) {
		if (id != TutorialManager.NONE) {
			Global.instance.completeTutorial(id);
		}
		States.Pop();
	}
}
