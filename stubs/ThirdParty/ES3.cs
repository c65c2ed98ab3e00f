// Stand-in for Easy Save 3 (ES3): every key is kept in one JSON file, SaveFile.es3, in the save folder,
// written through Newtonsoft.Json.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    private static string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "SaveFile.es3"); } }

    private static JObject Read() { return File.Exists(Path) ? JObject.Parse(File.ReadAllText(Path)) : new JObject(); }

    public static bool KeyExists(string key) { return Read().ContainsKey(key); }

    public static T Load<T>(string key)
    {
        JToken token = Read()[key];
        if (token == null) throw new System.Collections.Generic.KeyNotFoundException("Key \"" + key + "\" was not found in file \"SaveFile.es3\"");
        return token.ToObject<T>();
    }

    public static T Load<T>(string key, T defaultValue) { return KeyExists(key) ? Load<T>(key) : defaultValue; }

    public static void Save<T>(string key, T value)
    {
        JObject all = Read();
        all[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        File.WriteAllText(Path, all.ToString(Formatting.Indented));
    }
}
