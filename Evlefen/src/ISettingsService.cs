/*
 * Contract for a key-value settings store with typed reads that fall back to a default, writes,
 * removal, saving, and the version number.
 */
namespace Evlefen
{
    public interface ISettingsService
    {
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));

        bool AddOrUpdateValue(string key, object value);

        void RemoveValue(string key);

        void Save();

        string GetVersionNumber();
    }
}
