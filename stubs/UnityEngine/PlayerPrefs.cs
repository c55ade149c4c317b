// Stand-in for Unity's PlayerPrefs: kept in a file beside the program, written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class PlayerPrefs {
    /// <summary>
    /// Unlike Unity, which keeps prefs in a store of each platform, such as the registry on
    /// Windows, this keeps one text file of key=value lines.
    /// </summary>
    static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
    static readonly Dictionary<string, string> values = File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
        : new Dictionary<string, string>();

    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;

    public static float GetFloat(string key, float defaultValue = 0) =>
        values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

    public static void SetInt(string key, int value) { values[key] = value.ToString(); }

    public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

    public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value)); }

    public static void DeleteAll() {
        values.Clear();
        Save();
    }
}
