/*
 * Builds a fresh scene. It first clears the static lists and caches kept by the engine classes,
 * the SDK classes and States, so building again starts from nothing. It then creates the
 * GameObjects and fills their components' fields as the Inspector would. The hint and comics
 * objects are taken out of the root list, so they serve as templates that Instantiate copies. Each
 * tutorial manager gets one child object for each hint-place field it declares.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using ChartboostSDK;
using GameAnalyticsSDK;

/// <summary>
/// The scene as the editor would hold it: its GameObjects, their components, the fields set in the
/// Inspector, and the hint and comics prefabs. The example and the tests start from it.
/// </summary>
public static class Scene {
	public static void build () {
		Transform.roots.Clear();
		MonoBehaviour.coroutines.Clear();
		States.stack.Clear();
		PlayerPrefs.values.Clear();
		Chartboost.cached.Clear();
		GameAnalytics.events.Clear();
		GameAnalytics.SettingsGA.customArea = null;
		AppsFlyer.events.Clear();
		Debug.lines.Clear();

		// A file URL to the program's folder. WWW reads file URLs straight from disk.
		string folder = "file://" + AppContext.BaseDirectory;
		Global global = add<Global>("Global", null);
		// One turret type, A01_1, with a buy cost of 40.
		global.turretsData = new List<TurretData> { new TurretData { type = Turret.Type.A01_1, chars = new TurretChars { buyCost = 40 } } };
		global.hdVideoPath = folder + "videos/HD/";
		global.sdVideoPath = folder + "videos/SD/";
		global.assetBundles = new List<AssetBundleInfo> { new AssetBundleInfo { type = AssetBundleType.tutorial, url = folder + "tutorial.zip", version = 1 } };

		GoogleAnalyticsHelper analytics = add<GoogleAnalyticsHelper>("GoogleAnalytics", null);
		analytics.GoogleAnalytics = analytics.gameObject.AddComponent<GoogleAnalyticsV4>();
		// States.State finds this object by name and adds each state to it.
		new GameObject("States");

		MainMenuController menu = add<MainMenuController>("MainMenuController", null);
		menu.mainMenu = add<Transform>("MainMenu", menu.transform).gameObject;
		// The menu starts inactive, so neither it nor its panel is reached by Find or by frames
		// until it is shown.
		menu.mainMenu.SetActive(false);
		menu.mainMenuPanel = add<Transform>("MainMenuPanel", menu.mainMenu.transform).gameObject;
		menu.introVideoPath = "intro.mp4";
		menu.introDuration = 3;

		RateGUI rate = add<RateGUI>("RateGUI", null);
		rate.window = hidden(add<GUIWindow>("RateWindow", rate.transform));
		// A child of the rate window, so it is hidden both by its own flag and along with the
		// window.
		rate.leaveFeedbackDialog = hidden(add<GUIWindow>("FeedbackDialog", rate.window.transform));

		MapScroller map = add<MapScroller>("MapScroller", null);
		map.firstMapBC = add<BoxCollider>("FirstMap", map.transform);
		add<TurretPlace>("TurretPlace1", null);
		add<TurretPlace>("TurretPlace2", null);

		// Taken out of the roots, the hint is never reached by Find, frames or screen, and is
		// never woken.
		TutorialHint hint = prefab(add<TutorialHint>("Hint", null));
		hint.gameObject.AddComponent<Animator>();
		hint.animated = hint.gameObject.AddComponent<TweenPosition>();
		hint.text = add<UILabel>("Text", hint.transform);
		hint.back = add<UISprite>("Back", hint.transform);
		hint.arrowB = hidden(add<UISprite>("ArrowB", hint.transform));
		hint.arrowT = hidden(add<UISprite>("ArrowT", hint.transform));
		hint.arrowBL = hidden(add<UISprite>("ArrowBL", hint.transform));
		hint.arrowBR = hidden(add<UISprite>("ArrowBR", hint.transform));

		TutorialComics comics = prefab(add<TutorialComics>("Comics", null));
		comics.image = image(comics.transform);
		comics.spriteResizable = comics.image.GetComponent<SpriteResizable>();
		comics.nextButton = add<Transform>("Next", comics.transform).gameObject;
		comics.skipButton = add<Transform>("Skip", comics.transform).gameObject;
		comics.okButton = add<Transform>("OK", comics.transform).gameObject;
		comics.description = add<UILabel>("Description", comics.transform);

		GameObject panel = new GameObject("TutorialPanel");
		manager<MapTutorialManager>("MapTutorial", panel, hint);
		// The battle tutorial also gets the comics object to copy.
		manager<BattleTutorialGUI>("BattleTutorial", panel, hint).tutorialPrefab = comics.gameObject;
		manager<AnthillTutorialManager>("AnthillTutorial", panel, hint);

		BugTutorialComics bug = add<BugTutorialComics>("BugComics", null);
		bug.image = image(bug.transform);
		bug.spriteResizable = bug.image.GetComponent<SpriteResizable>();
		bug.info = add<UILabel>("Info", bug.transform);
	}

	static T add<T> (string name, Transform parent) where T : Component, new() {
		GameObject go = new GameObject(name);
		// Setting the parent moves the object from the root list into the parent's children. With
		// null, it stays a root.
		go.transform.parent = parent;
		// GetComponent comes first, so add<Transform> returns the Transform the GameObject
		// constructor made instead of adding a second one.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	static T hidden<T> (T component) where T : Component {
		component.gameObject.SetActive(false);
		return component;
	}

	static T prefab<T> (T component) where T : Component {
		Transform.roots.Remove(component.transform);
		return component;
	}

	static UI2DSprite image (Transform parent) {
		UI2DSprite image = add<UI2DSprite>("Image", parent);
		image.sprite2D = new Sprite();
		image.gameObject.AddComponent<SpriteResizable>();
		return image;
	}

	/// <summary>
	/// Each place a manager shows hints at is a GameObject named after its field, with a
	/// TutorialHintConfig.
	/// </summary>
	static T manager<T> (string name, GameObject panel, TutorialHint hint) where T : TutorialManager, new() {
		T manager = add<T>(name, null);
		manager.tutorialPanel = panel;
		manager.hintPrefab = hint.gameObject;
		// Each public field typed TutorialHintConfig or Transform gets a child named after the
		// field, holding a TutorialHintConfig.
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(TutorialHintConfig) || field.FieldType == typeof(Transform)) {
				TutorialHintConfig place = add<TutorialHintConfig>(field.Name, manager.transform);
				// A Transform field gets the child's Transform, and a config field gets the
				// component itself.
				field.SetValue(manager, field.FieldType == typeof(Transform) ? (object)place.transform : place);
			}
		}
		return manager;
	}
}
