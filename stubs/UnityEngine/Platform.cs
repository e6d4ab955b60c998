// Stand-in for Unity's Application, Screen, PlayerPrefs (kept in a file under persistentDataPath),
// Resources (a ScriptableObject read from Resources/<path>.json) and ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional }

    public static class Application
    {
        /// <summary>The host may point it elsewhere (tests use a temp folder).</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-game");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;

        public static void Quit()
        {
            Engine.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static int GetInt(string key, int defaultValue = 0) =>
            Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values().TryGetValue(key, out string v) ? v : defaultValue;

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every set is written to disk at once; Unity writes on quit or on PlayerPrefs.Save.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        private static Dictionary<string, string> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values.Clear();
                if (File.Exists(FilePath))
                    foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
                        values[pair.Key] = pair.Value;
            }
            return values;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // A missing file throws here; Unity's Resources.Load returns null.
            return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
        }

        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
