/*
 * The app's settings: named values kept in a JSON file in the app's data folder. Changes are held
 * in memory until Save writes the file; the file is read when the service is created.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.SettingsService))]
namespace Evlefen
{
    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// Where the settings are kept; set it before the service is first used to keep them
        /// elsewhere.
        /// </summary>
        public static string FilePath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Evlefen", "settings.json");

        readonly JObject values;

        public SettingsService()
        {
            values = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
        {
            lock (values)
            {
                return values.TryGetValue(key, out JToken value) ? value.ToObject<T>() : defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, object value)
        {
            lock (values)
            {
                values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
            return true;
        }

        public void RemoveValue(string key)
        {
            lock (values)
            {
                values.Remove(key);
            }
        }

        public void Save()
        {
            lock (values)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, values.ToString(Formatting.Indented));
            }
        }

        public string GetVersionNumber() => AppInfo.VersionString;
    }
}
