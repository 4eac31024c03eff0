/*
 * Loads every Addressables asset that carries a label through one lazily created shared instance;
 * perAsset runs once per asset, and the returned handle covers the whole batch.
 */
using System;
using System.Collections.Generic;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

/// <summary>
/// 资源加载，按标签加载Addressables资源
/// </summary>
public class ResourceMgr : Singleton<ResourceMgr>
{
    public AsyncOperationHandle<IList<T>> LoadAssets<T>(string label, Action<T> perAsset)
    {
        return Addressables.LoadAssetsAsync<T>(label, perAsset);
    }
}
