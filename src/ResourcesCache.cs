/*
 * Keeps one loaded asset bundle per type. Setting a type again replaces its bundle, and an unset
 * type gives null.
 */
using UnityEngine;
using System.Collections.Generic;

public enum AssetBundleType { tutorial }

public class ResourcesCache {
	private Dictionary<AssetBundleType, AssetBundle> bundles = new Dictionary<AssetBundleType, AssetBundle>();

	public void setAssetBundle (AssetBundleType type, AssetBundle bundle) {
		bundles[type] = bundle;
	}

	public AssetBundle getAssetBundle (AssetBundleType type) {
		return bundles.GetValueOrDefault(type);
	}
}
