/*
 * Coroutines that fetch content over WWW and report back through callbacks keyed by the caller's
 * id. loadBundle downloads an asset bundle, through Unity's cache when caching is on, and hands it
 * to the resources cache by type. loadVideo downloads a video once into persistent storage,
 * choosing the HD or SD source.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Describes one downloadable bundle; version is the cache key passed along with url, so raising it
/// makes the cache fetch the bundle again.
/// </summary>
[Serializable]
public class AssetBundleInfo {
	public AssetBundleType type;
	public string url;
	public int version;
}

public class AssetBundleLoader {

	public static IEnumerator loadBundle(AssetBundleInfo bundle, int id, Action<float,int> onProgressUpdate , Action<int ,string> onError ) {
		WWW download;
		if(Caching.enabled) {
			// LoadFromCacheOrDownload needs the cache to be ready, so the coroutine waits one
			// frame at a time.
			while (!Caching.ready) {
		        yield return null;
			}
			download = WWW.LoadFromCacheOrDownload(bundle.url, bundle.version);
		} else {
			download = new WWW(bundle.url);
		}

	    while (!download.isDone) {
	        // Progress is reported once per frame with the caller's id, so several parallel loads
	        // can be told apart.
	        if(onProgressUpdate!=null) onProgressUpdate(download.progress, id);
			yield return null;
		}
		
		// On error the id and message go to onError, the request is disposed, and nothing is
		// stored in the cache.
		if (!string.IsNullOrEmpty(download.error)) {
			if(onError!=null)	
				onError(id, download.error );
			Debug.LogError("Error loading bundle "+bundle.type+" from "+bundle.url+". Error : "+download.error);
			download.Dispose();
			yield break;
		}
		
		if(download.assetBundle == null){
			if(onError!=null)	
				onError(id, "Error loading bundle "+bundle.type+" from "+bundle.url+". Bundle not loaded." );
			Debug.LogError("Error loading bundle "+bundle.type+" from "+bundle.url+". Bundle not loaded.");		
			download.Dispose();
			yield break;
		}
		
		Global.instance.resourcesCache.setAssetBundle(bundle.type, download.assetBundle);

		download.Dispose();
		download = null;
		
	}

	public static IEnumerator loadVideo(string filename, int id, Action<float,int> onProgressUpdate , Action<int ,string> onError ) {
		string destination = Application.persistentDataPath + "/" + filename;

		// An existing file counts as already downloaded; the coroutine still yields one frame
		// before ending, with no progress callbacks.
		if (File.Exists(destination)){
			yield return null;
			yield break;
		}

		string path = string.Empty;
		if(ResolutionHelper.getDefinition() == "HD") {
			path = Global.instance.hdVideoPath;
		} else {
			path = Global.instance.sdVideoPath;
		}

		// The base path is joined with no separator, so hdVideoPath and sdVideoPath must end with
		// one.
		WWW download = new WWW(path + filename);
		
	    while (!download.isDone) {
			if(onProgressUpdate!=null) {
				onProgressUpdate(download.progress, id);
			}
			yield return null;
		}
		
		if (!string.IsNullOrEmpty(download.error)) {
			if(onError!=null) {
				onError(id, download.error );
			}
			Debug.LogError("Error loading video "+filename+" from "+path+". Error : "+download.error);
			download.Dispose();
			yield break;
		}

		//save video.
		File.WriteAllBytes(destination, download.bytes);

		download.Dispose();
		download = null;		
	}
}
