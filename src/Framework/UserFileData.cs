/*
 * A singleton over PlayerPrefs for typed reads and writes by key. Booleans are stored as 1 or 0.
 * Missing keys read as false, the given default (0 unless one is passed), or an empty string.
 */
using UnityEngine;

namespace GameFrameWork
{
    /// <summary>
    /// 玩家本地数据(PlayerPrefs)
    /// </summary>
    public class UserFileData
    {
        private static UserFileData instance;

        public static UserFileData GetInstance()
        {
            return instance ?? (instance = new UserFileData());
        }

        /// <summary>
        /// Any stored int other than 1 reads as false.
        /// </summary>
        public bool GetBoolForKey(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
        public void SetBoolForKey(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
        public int GetIntForKey(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public void SetIntForKey(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public string GetStringForKey(string key) { return PlayerPrefs.GetString(key, ""); }
        public void SetStringForKey(string key, string value) { PlayerPrefs.SetString(key, value); }
    }
}
