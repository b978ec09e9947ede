// Stand-in for the Unity engine's Resources and PlayerPrefs. Resources reads the Resources/ folder
// beside the program: views (.txt, see ParseView) as GameObject trees and clips (.wav) by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Resources.Load finds assets built into the game from any Resources folder of the
    /// project. Here Load looks only for a .txt or .wav file under a Resources folder beside the
    /// program.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The view or clip at Resources/path, or null; a view is not in the scene.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
            {
                return ParseView(File.ReadAllLines(file + ".txt"));
            }
            if (File.Exists(file + ".wav"))
            {
                // This clip holds only a name, and that name is the whole path given to Load, such
                // as audio/se/click. Unity loads the audio data and names the clip after the file
                // alone.
                return new AudioClip { name = path };
            }
            return null;
        }

        /// <summary>
        /// One node a line, indented two spaces a level: name, then component types,
        /// Type.member=value and @x,y for the local position.
        /// </summary>
        private static GameObject ParseView(string[] lines)
        {
            List<GameObject> path = new List<GameObject>();
            foreach (string line in lines)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                GameObject obj = new GameObject(words[0], false);
                if (depth > 0)
                {
                    obj.transform.parent = path[depth - 1].transform;
                }
                path.RemoveRange(depth, path.Count - depth);
                path.Add(obj);
                for (int i = 1; i < words.Length; i++)
                {
                    string word = words[i];
                    int equals = word.IndexOf('=');
                    if (word[0] == '@')
                    {
                        obj.transform.localPosition = (Vector3)ParseValue(word.Substring(1), typeof(Vector3));
                    }
                    else if (equals > 0)
                    {
                        string[] member = word.Substring(0, equals).Split('.');
                        string value = word.Substring(equals + 1);
                        Component component = obj.mComponents.Find(c => c.GetType().Name == member[0]);
                        FieldInfo field = component.GetType().GetField(member[1]);
                        if (field != null)
                        {
                            field.SetValue(component, ParseValue(value, field.FieldType));
                        }
                        else
                        {
                            PropertyInfo property = component.GetType().GetProperty(member[1]);
                            property.SetValue(component, ParseValue(value, property.PropertyType));
                        }
                    }
                    else
                    {
                        obj.AddComponent(FindComponentType(word), false);
                    }
                }
            }
            return path[0];
        }

        private static Type FindComponentType(string name)
        {
            foreach (Type type in typeof(Resources).Assembly.GetTypes())
            {
                if (type.Name == name && typeof(Component).IsAssignableFrom(type))
                {
                    return type;
                }
            }
            throw new ArgumentException("Unknown component type in view: " + name);
        }

        private static object ParseValue(string text, Type type)
        {
            if (type == typeof(Vector3))
            {
                string[] parts = text.Split(',');
                return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Settings as key=value lines in PlayerPrefs.txt in the current folder, written at each Set.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return float.TryParse(Read(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void DeleteAll()
        {
            File.Delete(FileName);
        }

        private static Dictionary<string, string> ReadAll()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(FileName))
            {
                foreach (string line in File.ReadAllLines(FileName))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                    }
                }
            }
            return values;
        }

        private static string Read(string key)
        {
            string value;
            return ReadAll().TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Unity keeps set values in memory and writes them to disk at PlayerPrefs.Save or on
        /// quitting. Here every Set reads the whole file back and rewrites it.
        /// </summary>
        private static void Write(string key, string value)
        {
            Dictionary<string, string> values = ReadAll();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(FileName, lines);
        }
    }
}
