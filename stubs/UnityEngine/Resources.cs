// Stand-in for Unity's Resources: reads Resources/<path>.png (a Texture2D or a Sprite), .prefab (a
// GameObject template) or .txt (a TextAsset) beside the program. A missing file gives null.
//
// A prefab is plain text, one line an object, two spaces of indent a level of children: the object's
// name, then its component classes, each optionally followed by field=value words for that component.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Resources {
    static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

    public static Object Load(string path) => Load<Object>(path);

    public static T Load<T>(string path) where T : Object {
        if (!assets.TryGetValue(path, out Object asset)) {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png")) asset = Texture2D.Decode(File.ReadAllBytes(file + ".png"));
            else if (File.Exists(file + ".prefab")) asset = ReadPrefab(File.ReadAllLines(file + ".prefab"));
            else if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt"));
            assets[path] = asset;
        }
        if (typeof(T) == typeof(Sprite) && asset is Texture2D texture) return new Sprite { texture = texture } as T;
        return asset as T;
    }

    static GameObject ReadPrefab(string[] lines) {
        List<GameObject> levels = new List<GameObject>();
        foreach (string line in lines.Where(l => l.Trim().Length > 0)) {
            int depth = (line.Length - line.TrimStart().Length) / 2;
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject obj = new GameObject(words[0], false);
            Component last = null;
            foreach (string word in words.Skip(1)) {
                string[] pair = word.Split('=', 2);
                if (pair.Length == 1) {
                    last = obj.Add((Component)Activator.CreateInstance(FindType(word)));
                } else {
                    var field = last.GetType().GetField(pair[0]);
                    field.SetValue(last, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
                }
            }
            if (depth > 0) obj.transform.parent = levels[depth - 1].transform;
            levels.RemoveRange(depth, levels.Count - depth);
            levels.Add(obj);
        }
        return levels[0];
    }

    static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
        .Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
        .SelectMany(a => a.GetTypes())
        .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
}
