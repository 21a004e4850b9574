// Stand-in for the localization library's Language class (global Language): Get looks a key up in the
// strings file Resources/Language.json beside the program (a JSON object of key to text) if one ships,
// else returns the key itself; Has tells whether the file holds the key.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language
{
    private static Dictionary<string, object> strings;

    private static Dictionary<string, object> Strings
    {
        get
        {
            if (strings == null)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Language.json");
                strings = (File.Exists(path) ? MiniJSON.Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object> : null)
                    ?? new Dictionary<string, object>();
            }
            return strings;
        }
    }

    public static string Get(string key)
    {
        object text;
        return Strings.TryGetValue(key, out text) && text is string ? (string)text : key;
    }

    public static bool Has(string key)
    {
        return Strings.ContainsKey(key);
    }
}
