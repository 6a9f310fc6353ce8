/*
 * These tests run AssetBundleLoader coroutines and wait in play time for them to finish.
 * loadBundle either replaces the cached bundle of its type or reports an error through a callback.
 * loadVideo copies a video from the HD or SD folder, chosen by screen height, into
 * persistentDataPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests : Play {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own temp folder. The
	/// trailing slash lets file names be appended directly.
	/// </summary>
	string folder = Directory.CreateTempSubdirectory().FullName + "/";
	List<string> errors = new List<string>();
	List<float> progress = new List<float>();

	/// <summary>
	/// This starts a version-1 tutorial bundle load with id 7 and records progress values and "id
	/// error" strings. After 0.1 s of play time it returns whatever tutorial bundle the cache then
	/// holds, so callers can compare identity.
	/// </summary>
	AssetBundle load (string url) {
		AssetBundleInfo info = new AssetBundleInfo { type = AssetBundleType.tutorial, url = url, version = 1 };
		Global.instance.StartCoroutine(AssetBundleLoader.loadBundle(info, 7, (p, id) => progress.Add(p), (id, error) => errors.Add(id + " " + error)));
		type("wait 0.1");
		return Global.instance.resourcesCache.getAssetBundle(AssetBundleType.tutorial);
	}

	[Fact]
	public void bundleReplacesTheOneOfItsTypeOnceTheCacheIsReadyOrWithoutIt () {
		AssetBundle first = Global.instance.resourcesCache.getAssetBundle(AssetBundleType.tutorial);
		// While the cache is not ready, the load leaves the previous bundle in place.
		Caching.ready = false;
		Assert.Same(first, load("file://" + AppContext.BaseDirectory + "tutorial.zip"));
		Caching.ready = true;
		AssetBundle cached = load("file://" + AppContext.BaseDirectory + "tutorial.zip");
		Assert.NotSame(first, cached);
		// With caching turned off, the load still replaces the bundle.
		Caching.enabled = false;
		Assert.NotSame(cached, load("file://" + AppContext.BaseDirectory + "tutorial.zip"));
		// Each of the three loads reports one progress value of 0, including the one that changed
		// nothing.
		Assert.Equal(new[] { 0f, 0f, 0f }, progress);
		Assert.Empty(errors);
	}

	[Fact]
	public void failedBundleCallsOnErrorAndKeepsTheCachedOne () {
		AssetBundle first = Global.instance.resourcesCache.getAssetBundle(AssetBundleType.tutorial);
		// A missing file and a non-bundle file each report an error with id 7 and keep the earlier
		// bundle.
		Assert.Same(first, load("file://" + folder + "missing.zip"));
		File.WriteAllText(folder + "text.zip", "no zip");
		Assert.Same(first, load("file://" + folder + "text.zip"));
		Assert.Equal(new[] { "7 Could not find file '" + folder + "missing.zip'.", "7 Error loading bundle tutorial from file://" + folder + "text.zip. Bundle not loaded." }, errors);
	}

	[Fact]
	public void videoComesFromTheFolderOfTheScreenAndIsKept () {
		// The base screen height of 1080 selects the HD folder, so the first copy of intro.mp4 is
		// the HD file.
		Application.persistentDataPath = Directory.CreateDirectory(folder + "data").FullName;
		Global.instance.hdVideoPath = "file://" + Directory.CreateDirectory(folder + "HD").FullName + "/";
		Global.instance.sdVideoPath = "file://" + Directory.CreateDirectory(folder + "SD").FullName + "/";
		File.WriteAllText(folder + "HD/intro.mp4", "HD movie");
		File.WriteAllText(folder + "SD/intro.mp4", "SD movie");
		File.WriteAllText(folder + "SD/outro.mp4", "SD outro");
		type("AssetBundleLoader loadVideo intro.mp4 0", "wait 0.1");
		Assert.Equal("HD movie", File.ReadAllText(folder + "data/intro.mp4"));
		// After dropping to 480, outro.mp4 comes from SD. intro.mp4 keeps its HD contents because
		// it already exists in the data folder.
		Screen.height = 480;
		type("AssetBundleLoader loadVideo intro.mp4 0", "AssetBundleLoader loadVideo outro.mp4 0", "wait 0.1");
		Assert.Equal("HD movie", File.ReadAllText(folder + "data/intro.mp4"));
		Assert.Equal("SD outro", File.ReadAllText(folder + "data/outro.mp4"));
	}

	[Fact]
	public void missingVideoCallsOnErrorAndWritesNothing () {
		Application.persistentDataPath = folder;
		// The progress callback is null. With no video path set here, the lookup falls back to
		// videos/HD under the base directory.
		Global.instance.StartCoroutine(AssetBundleLoader.loadVideo("missing.mp4", 3, null, (id, error) => errors.Add(id + " " + error)));
		type("wait 0.1");
		Assert.Equal(new[] { "3 Could not find file '" + AppContext.BaseDirectory + "videos/HD/missing.mp4'." }, errors);
		Assert.False(File.Exists(folder + "missing.mp4"));
	}
}
