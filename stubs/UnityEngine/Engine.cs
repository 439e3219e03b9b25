// Stand-in for the Unity engine (not Unity): Sprite, Canvas, AudioSource, AudioClip, Resources,
// PlayerPrefs, Random, Mathf, Debug and GUILayout, with only the members that are called.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Canvas : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    /// <summary>
    /// Plays nothing: each clip played is written through Debug.Log and kept in played.
    /// </summary>
    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
            played.Add(clip);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds Resources/&lt;path&gt;.png beside the program and returns a Sprite named after the
        /// file, or null when there is none.
        /// </summary>
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png");
            return File.Exists(file) ? new Sprite { name = Path.GetFileNameWithoutExtension(file) } : null;
        }
    }

    /// <summary>
    /// Kept in a plain file beside the program, PlayerPrefs.txt, one key=value a line.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly string file = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(file, prefs.Select(pref => pref.Key + "=" + pref.Value));
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// An int from min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return System.Math.Abs(value);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The host types into the next text field and presses a button by its label; an OnGUI pass
    /// takes each once, as IMGUI delivers them.
    /// </summary>
    public static class GUILayout
    {
        public static string typing;
        public static string pressing;

        public static void Label(string text)
        {
        }

        public static string TextField(string text)
        {
            if (typing != null)
            {
                text = typing;
                typing = null;
            }
            return text;
        }

        public static bool Button(string text)
        {
            if (pressing != text)
            {
                return false;
            }
            pressing = null;
            return true;
        }

        public static void Space(float pixels)
        {
        }
    }
}
