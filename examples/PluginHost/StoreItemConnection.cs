/*
 * Answers a plugin's requests for a saved connection's settings from a dictionary of key=value
 * texts. The typed getters parse on each call, and the Null variants return null for a missing key
 * instead of throwing.
 */
using System.Collections.Generic;
using Conman.PluginShared.Interfaces;

namespace PluginHost
{
    /// <summary>
    /// The connection manager's side: one saved connection's settings, as key=value texts.
    /// </summary>
    class StoreItemConnection : IStoreItemConnection
    {
        private readonly Dictionary<string, string> values;

        public StoreItemConnection(Dictionary<string, string> values, string startupPath)
        {
            this.values = values;
            StartupPath = startupPath;
        }

        public string StartupPath { get; }
        /// <summary>
        /// A missing key throws KeyNotFoundException.
        /// </summary>
        public string Get(string key) => values[key];
        public string GetNull(string key) => values.TryGetValue(key, out var value) ? value : null;
        public string GetString(string key) => Get(key);
        public string GetStringNull(string key) => GetNull(key);
        /// <summary>
        /// Text that is not an integer throws FormatException.
        /// </summary>
        public int GetInt(string key) => int.Parse(Get(key));
        /// <summary>
        /// Only a missing key gives null; a key that is present but not a number still throws from
        /// GetInt.
        /// </summary>
        public int? GetIntNull(string key) => GetNull(key) == null ? (int?)null : GetInt(key);
        public bool GetBool(string key) => bool.Parse(Get(key));
        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case and throws on anything else.
        /// </summary>
        public bool? GetBoolNull(string key) => GetNull(key) == null ? (bool?)null : GetBool(key);
    }
}
