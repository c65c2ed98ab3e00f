/*
 * Loads a TextAsset by Addressables key, splits it into lines and each line on commas, and
 * releases the asset handle. The header stays as the first row.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace Utils
{
    /// <summary>
    /// 读取CSV表(Addressables文本资源),返回包括表头在内的每一行
    /// </summary>
    public static class CsvLoader
    {
        public static async Task<List<string[]>> LoadCsvFileList(string path)
        {
            AsyncOperationHandle<TextAsset> handle = Addressables.LoadAssetAsync<TextAsset>(path);
            TextAsset text = await handle.Task;
            List<string[]> rows = new List<string[]>();
            // A null asset gives an empty list.
            if (text == null) return rows;
            foreach (string line in text.text.Split('\n'))
            {
                string row = line.TrimEnd('\r');
                // Carriage returns are trimmed first, so Windows line endings and a trailing
                // newline add no empty row.
                if (row.Length > 0) rows.Add(row.Split(','));
            }
            Addressables.Release(handle);
            return rows;
        }
    }
}
