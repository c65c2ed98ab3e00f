/*
 * Thin Addressables helpers. loadT awaits an asset load by key and returns its handle, which the
 * caller keeps and later passes to ReleaseInstance. The class also holds shared scene-loading
 * state: a target count and the loaded scene handles.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

namespace UI
{
    /// <summary>加载界面的参数</summary>
    public class loadArgs
    {
        public string sceneName;
        public object data;
    }

    public static class UIHelper
    {
        /// <summary>需要加载完成的Addressables场景数</summary>
        public static int initNum = 0;

        /// <summary>已加载的Addressables场景</summary>
        public static List<AsyncOperationHandle<SceneInstance>> s_allScene = new List<AsyncOperationHandle<SceneInstance>>();

        /// <summary>异步加载资源</summary>
        public static async Task<AsyncOperationHandle<T>> loadT<T>(string key)
        {
            AsyncOperationHandle<T> handle = Addressables.LoadAssetAsync<T>(key);
            await handle.Task;
            return handle;
        }

        /// <summary>释放资源</summary>
        public static void ReleaseInstance<T>(AsyncOperationHandle<T> handle)
        {
            // Addressables counts references, so each handle from loadT should be released once;
            // the asset stays loaded while any handle to it is held.
            Addressables.Release(handle);
        }
    }
}
