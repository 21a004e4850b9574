/*
 * Base MonoBehaviour that fetches the asset named AssetName through BFAssetBundleLoader,
 * instantiates a copy and hands it to a subclass through SetLoadedAssetIntoComponent. Non-dynamic
 * loaders start loading in Start. ReloadAsset waits until no load is running, flags the reload,
 * runs LoadAsset and then calls an optional callback. IsLoadingAsset is the flag that keeps these
 * coroutines from overlapping.
 */
using UnityEngine;
using System.Collections;
using System;
using Evvoto.Framework;

public abstract class BFAssetLoader<T> : MonoBehaviour where T : UnityEngine.Object
{
    public bool DynamicAsset = false;
    protected T TheAsset = null;
	
	public int Version = 1;
	public string AssetName = "sprite_name";

	bool IsLoadingAsset { get; set; }
	protected bool IsReLoadingAsset { get; set; }
	protected bool IsForceLoadingAsset { get; set; }
	
	
    protected abstract void SetLoadedAssetIntoComponent(T asset);


	protected virtual void Start()
	{
		if(!DynamicAsset)
            StartCoroutine(LoadAsset());
	}

	public void ReloadAsset(Action executeWhenFinished = null)
	{
		StartCoroutine(WaitUntilIdleThenReloadAsset(executeWhenFinished));
	}

	IEnumerator WaitUntilIdleThenReloadAsset(Action executeWhenFinished = null)
	{
		while(IsLoadingAsset)
			yield return null;
		IsReLoadingAsset = true;
		StartCoroutine(LoadAsset());
		// StartCoroutine runs LoadAsset up to its first yield at once, so IsLoadingAsset is
		// already true here and this loop waits for that load instead of exiting immediately.
		while(IsLoadingAsset)
			yield return null;
		IsReLoadingAsset = false;
		if(executeWhenFinished != null)
			executeWhenFinished();
	}
	
	void LoadAssetFromDisk()
	{
		var assetLoader = new BFAssetBundleLoader();
		assetLoader.LoadBundleFromDisk<T>(AssetName);
		TheAsset = Instantiate(assetLoader.Obj) as T;
        BFDebug.AssertNotNull(TheAsset);
        SetLoadedAssetIntoComponent(TheAsset);
	}

	IEnumerator LoadAsset()
	{
		IsLoadingAsset = true;
        var assetLoader = new BFAssetBundleLoader();
        yield return StartCoroutine(assetLoader.LoadBundle<T>(AssetName, Version));
        // When no asset was found, the component is left untouched, but IsLoadingAsset is still
        // cleared so waiting reloads can continue.
        if (assetLoader.Obj != null)
        {
            TheAsset = UnityEngine.Object.Instantiate(assetLoader.Obj) as T;
            SetLoadedAssetIntoComponent(TheAsset);
        }
        IsLoadingAsset = false;
	}
}
