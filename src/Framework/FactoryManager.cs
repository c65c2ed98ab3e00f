/*
 * Exposes one shared AssetFactory whose GetAudio loads an AudioClip by Addressables key and blocks
 * until loading finishes.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// 资源工厂
/// </summary>
public static class FactoryManager
{
    public static AssetFactory assetFactory = new AssetFactory();
}

public class AssetFactory
{
    /// <summary>同步加载音频</summary>
    public AudioClip GetAudio(string path)
    {
        return Addressables.LoadAssetAsync<AudioClip>(path).WaitForCompletion();
    }
}
