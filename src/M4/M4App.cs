/*
 * Central static state: a data folder under the user's roaming AppData, the session, two lock
 * adapters and two key=value files loaded when the class initializes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace M4
{
    public static class M4App
    {
        /// <summary>
        /// Not readonly, so it can be repointed; lock, settings and log paths are rebuilt from it
        /// on each call.
        /// </summary>
        public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "M4");
        public static readonly AppProperties AppProperties = new AppProperties();
        public static readonly Session Session = new Session();
        public static readonly LockAdapter EditLockAdapter = new LockAdapter("EditLocks");
        public static readonly LockAdapter OpenLockAdapter = new LockAdapter("OpenLocks");
        public static readonly Dictionary<string, string> UserDBDefinitions = Load("UserDBDefinitions.txt");
        public static readonly Dictionary<string, string> UserSettings = Load("UserSettings.txt");

        public static void SaveUserDBDefinitions() => Save("UserDBDefinitions.txt", UserDBDefinitions);

        public static void SaveUserSettings() => Save("UserSettings.txt", UserSettings);

        internal static Dictionary<string, string> Load(string fileName)
        {
            var path = Path.Combine(DataFolder, fileName);
            if (!File.Exists(path)) return new Dictionary<string, string>();
            // Each line splits at its first '=' only, so "a=b=c" gives key "a" and value "b=c";
            // lines without '=' are dropped, and a repeated key keeps its last value.
            return File.ReadAllLines(path).Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2).GroupBy(pair => pair[0]).ToDictionary(group => group.Key, group => group.Last()[1]);
        }

        private static void Save(string fileName, Dictionary<string, string> values)
        {
            Directory.CreateDirectory(DataFolder);
            // Overwrites the whole file with one key=value line per entry.
            File.WriteAllLines(Path.Combine(DataFolder, fileName), values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
