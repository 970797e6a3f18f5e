/*
 * Reads one stored connection's values by string key as string, int or bool, each with a nullable
 * variant, and exposes StartupPath.
 */
namespace Conman.PluginShared.Interfaces
{
    public interface IStoreItemConnection
    {
        string StartupPath { get; }
        string Get(string key);
        string GetNull(string key);
        string GetString(string key);
        string GetStringNull(string key);
        int GetInt(string key);
        int? GetIntNull(string key);
        bool GetBool(string key);
        bool? GetBoolNull(string key);
    }
}
