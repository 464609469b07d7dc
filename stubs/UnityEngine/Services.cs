// Stand-in for Unity's input, screen, time, preferences, audio and application: not Unity. There is no
// device: the host sets the input and the screen size, and playing a sound writes its name to the console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;
        public static string keyDown;

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetKeyDown(string name) { return name == keyDown; }

        internal static void Clear()
        {
            mouseButtonDown = false;
            keyDown = null;
        }
    }

    /// <summary>Portrait 1080x1920 unless the host says otherwise.</summary>
    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Engine.levelToLoad = index;
        }
    }

    /// <summary>
    /// Kept in memory and written by Save, as Unity writes them on a normal quit, to a text file with a
    /// key a line: the key, a tab, the value.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    values[line.Split('\t')[0]] = line.Split('\t')[1];
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        /// <summary>0 for a missing key.</summary>
        public static int GetInt(string key)
        {
            int value;
            int.TryParse(HasKey(key) ? values[key] : "0", NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            return value;
        }

        public static float GetFloat(string key)
        {
            float value;
            float.TryParse(HasKey(key) ? values[key] : "0", NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            return value;
        }

        static void Set(string key, string value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> v in values)
                lines.Add(v.Key + "\t" + v.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            PlayClipAtPoint(clip, transform.position);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("sound: " + clip.name);
        }
    }
}
