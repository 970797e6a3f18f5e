/*
 * Names the store keys for the RDP settings that CtRdpEntry reads through constants; the other
 * keys it reads are written there as literals.
 */
namespace Conman.ConnectionType.Rdp
{
    public static class DefaultStoreItemKeysRdp
    {
        /// <summary>
        /// This key is read as an int and passed as colordepth=value, while the rest here are read
        /// as bools.
        /// </summary>
        public const string Settings_ColorDepth = "settings_colordepth";
        public const string Settings_Enable_Log = "settings_enable_log";
        public const string Settings_Disable_CredSspSupport = "settings_disable_credsspsupport";
        public const string Settings_Enable_AutoReconnect = "settings_enable_autoreconnect";
        public const string Settings_Enable_Drives = "settings_enable_drives";
        public const string Settings_Enable_Printers = "settings_enable_printers";
        public const string Settings_Enable_Clip = "settings_enable_clip";
        public const string Settings_Enable_Smartcard = "settings_enable_smartcard";
        public const string Settings_Enable_Winkey = "settings_enable_winkey";
    }
}
