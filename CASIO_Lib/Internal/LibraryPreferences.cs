/*
 * Keeps the library's settings as "key=value" text lines in one file in the app's personal folder.
 * Get and GetBool read the whole file on every call. Set reads it, replaces one entry and writes
 * every entry back. Nothing is held in memory between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CASIO_Lib.Internal
{
    /// <summary>The library's own preferences: "key=value" lines in a file in the app's data folder.</summary>
    internal static class LibraryPreferences
    {
        private const string FILE_NAME = "casio_lib.prefs";

        /// <summary>
        /// The Create option makes the folder exist before the file is written.
        /// </summary>
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), FILE_NAME);

        public static string Get(string aKey, string aDefault)
        {
            return Load().TryGetValue(aKey, out var value) ? value : aDefault;
        }

        public static bool GetBool(string aKey, bool aDefault)
        {
            // Passing null as the default means a missing key fails TryParse and yields aDefault.
            // Values written from bools are "True" or "False", which TryParse accepts.
            return bool.TryParse(Get(aKey, null), out bool value) ? value : aDefault;
        }

        public static void Set(string aKey, object aValue)
        {
            var values = Load();
            // Keys must not contain '=' and no text may contain a line break, because Load splits
            // each line at its first '='.
            values[aKey] = Convert.ToString(aValue);
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            // The file is replaced in full, so entries come back in the dictionary's enumeration
            // order.
            File.WriteAllLines(FilePath, lines);
        }

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            // With no file, every key is absent and callers get their defaults.
            if (File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.IndexOf('=');
                    // Lines without '=' or starting with it are skipped. If a key appears twice,
                    // the later line wins.
                    if (eq > 0)
                    {
                        values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                }
            }
            return values;
        }
    }
}
