// Stand-in for Unity's platform services (UnityEngine): Application, PlayerPrefs, JsonUtility,
// Debug, and the sound device, which prints the clip it would play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string identifier { get; set; } = "com.Company.ProductName";
        public static string version { get; set; } = "1.0";
        /// <summary>
        /// Fixed at LinuxPlayer whatever machine runs the code, where Unity reports the platform it
        /// is actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string persistentDataPath { get; private set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MakeTen");

        public static event Action quitting;

        /// <summary>
        /// Only prints the URL, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        /// <summary>Saves PlayerPrefs and tells the host to stop.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Console.WriteLine("Application.Quit");
            if (quitting != null) quitting();
        }

        internal static void Reset(string dataPath)
        {
            persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            quitting = null;
        }
    }

    /// <summary>Ints kept in a file under persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('=');
                            values[parts[0]] = int.Parse(parts[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reload() { values = null; }
    }

    /// <summary>Public fields through System.Text.Json; malformed JSON throws ArgumentException.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Unlike Unity's JsonUtility, this also writes public properties and skips private
        /// [SerializeField] fields, since System.Text.Json ignores that attribute.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
    }

    /// <summary>A blank placeholder clip: only its name.</summary>
    public class AudioClip : Object { }

    /// <summary>A blank placeholder sprite: only its name.</summary>
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip.");
            else Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
    }
}
