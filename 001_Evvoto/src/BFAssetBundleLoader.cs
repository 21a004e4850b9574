/*
 * Loads an asset of type T from Resources, at the name joined to "HD" by the framework's Path
 * helper, and stores it in Obj. It does this either directly or through a coroutine that asserts a
 * non-empty name, loads synchronously and then yields one frame.
 */
using UnityEngine;
using System;
using System.Collections;
using Evvoto.Framework;

public class BFAssetBundleLoader
{
	public UnityEngine.Object Obj = null;
	public WWW download = null;

    private string urlFormat = "https://assets.example/bundles/"+"{0}_{1}.unity3d";
    private string platformSufixHD = "Android_HD";
    private string platformSufixSD = "Android_SD";


	public void LoadBundleFromDisk<T>(string assetName) where T : UnityEngine.Object
	{
		// The as cast leaves Obj null when nothing is found or the asset is not a T, so callers
		// check Obj before use.
		Obj = Resources.Load(Evvoto.Framework.Path.Combine("HD", assetName), typeof(T) ) as T;
	}

	public IEnumerator LoadBundle<T> (string assetName, int version) where T : UnityEngine.Object
	{
		BFDebug.Assert(assetName != null && assetName != String.Empty, "Loader is trying to load null or empty asset");
		this.LoadBundleFromDisk<T>(assetName);

		yield return null;
	}
}
