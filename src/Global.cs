/*
 * Holds the player data, the resource cache and the scene's turret and bundle settings, reachable
 * through the static instance that Awake sets. On Start it sets up Mixpanel, starts one loading
 * coroutine per listed bundle, then replaces the whole state stack with MainMenuState.
 */
using UnityEngine;
using System.Collections.Generic;

public class Global : MonoBehaviour {
	public static Global instance;

	public PlayerManager playerManager = new PlayerManager();
	public ResourcesCache resourcesCache = new ResourcesCache();
	public string hdVideoPath;
	public string sdVideoPath;
	public List<TurretData> turretsData;
	public List<AssetBundleInfo> assetBundles;

	void Awake () {
		instance = this;
	}

	void Start () {
		MixpanelHelper.init();
		for (int i = 0; i < assetBundles.Count; i++) {
			StartCoroutine(AssetBundleLoader.loadBundle(assetBundles[i], i, null, null));
		}
		States.Change<MainMenuState>();
	}

	public TurretData findTurretData (Turret.Type type) {
		// Gives null when no entry has this type.
		return turretsData.Find(data => data.type == type);
	}

	public void completeTutorial (int id) {
		MixpanelHelper.completeTutor(id, Time.time, playerManager.playerLevel);
	}
}
