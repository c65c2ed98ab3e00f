/*
 * Holds global services on a lazily created Game singleton. The service properties are assigned
 * from outside, while grepMat is loaded synchronously when the Game instance is first created.
 */
using Csv;
using UnityEngine;
using UnityEngine.AddressableAssets;

/// <summary>
/// 全局服务
/// </summary>
public class Game : Singleton<Game>
{
    public wifiCheck wifiCheck { get; set; }
    public CsvDataCached CsvDataCached { get; set; }
    public ObjectPool ObjectPool { get; set; }
    public TimeThread TimeThread { get; set; }

    /// <summary>置灰材质</summary>
    public Material grepMat { get; set; } = Addressables.LoadAssetAsync<Material>("Atlas/Style/grey.mat").WaitForCompletion();
}

/// <summary>
/// 对象池(游戏服务之一,目前没有成员被使用)
/// </summary>
public class ObjectPool
{
}
