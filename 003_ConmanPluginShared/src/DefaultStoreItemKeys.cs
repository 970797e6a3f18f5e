/*
 * Provides the string keys for a stored connection's fields: identity, tags, connection type,
 * server, credentials and window or compression settings.
 */
namespace Conman.PluginShared
{
    public static class DefaultStoreItemKeys
    {
        /// <summary>
        /// Each value is its constant's name in lowercase, for example Server_Port maps to
        /// "server_port".
        /// </summary>
        public const string Key = "key";
        public const string Name = "name";
        public const string Tags = "tags";
        public const string Connection_Type = "connection_type";
        public const string Server_Host = "server_host";
        public const string Server_Port = "server_port";
        public const string Credentials_Username = "credentials_username";
        public const string Credentials_Password = "credentials_password";
        public const string Credentials_Domain = "credentials_domain";
        public const string Credentials_Certificate = "credentials_certificate";
        public const string Settings_Window_Width = "settings_window_width";
        public const string Settings_Window_Height = "settings_window_height";
        public const string Settings_Enable_Compression = "settings_enable_compression";
    }
}
