// Stands in for the Unity engine (UnityEngine.PlayerPrefs): ints kept in a file under
// Application.persistentDataPath, read on first use and again when that path changes.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps prefs in a platform store such as the registry or a plist, not under
        /// persistentDataPath. Here, when that path changes, the set read from the new file
        /// replaces these values, so anything set but not saved is lost.
        /// </summary>
        internal static Dictionary<string, int> values;
        static string file;

        static Dictionary<string, int> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (values == null || path != file)
                {
                    file = path;
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.LastIndexOf('\t');
                            int value;
                            if (tab > 0 && int.TryParse(line.Substring(tab + 1), out value))
                            {
                                values[line.Substring(0, tab)] = value;
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(file, lines);
        }
    }
}
