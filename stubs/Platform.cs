// Stand-in for Unity's Application, PlayerPrefs, Resources and audio: only what the game's scripts call.
// The data folder is HOTEL_DATA when set, else ./data; PlayerPrefs are kept there in playerprefs.txt.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("HOTEL_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            // Unity opens the address; this stub only prints it.
            Engine.Print("[url] " + url);
        }

        public static void Quit()
        {
            // Unity closes the player; here only a flag is set, read by the host loop.
            Engine.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static void Reload()
        {
            values = null;
        }

        static Dictionary<string, int> Values()
        {
            string file = FilePath;
            if (values == null || loadedFrom != file)
            {
                values = new Dictionary<string, int>();
                loadedFrom = file;
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.LastIndexOf('=');
                        int v;
                        if (0 < eq && int.TryParse(line.Substring(eq + 1), out v))
                        {
                            values[line.Substring(0, eq)] = v;
                        }
                    }
                }
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> all = Values();
            all[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in all)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // Each SetInt rewrites the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(FilePath, lines);
        }
    }

    // blank placeholders for the art and sound that the game loads
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Any path yields a new blank object; Unity returns null when nothing is found.
            Object o = (Object)Activator.CreateInstance(systemTypeInstance);
            o.name = path;
            return o;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
