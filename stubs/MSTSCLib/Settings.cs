// Part of the stand-in for the Remote Desktop control's interop (see
// AxMsRdpClient9NotSafeForScripting.cs): the settings interfaces, with only the members WinRDP sets.
namespace MSTSCLib
{
    public interface IMsRdpClientAdvancedSettings8
    {
        int RDPPort { get; set; }
        string ClearTextPassword { get; set; }
        int MaxReconnectAttempts { get; set; }
        bool EnableAutoReconnect { get; set; }
        bool RedirectDrives { get; set; }
        bool RedirectPrinters { get; set; }
        bool RedirectClipboard { get; set; }
        bool RedirectSmartCards { get; set; }
        int Compress { get; set; }
        bool EnableCredSspSupport { get; set; }
    }

    public interface IMsRdpClientSecuredSettings2
    {
        int KeyboardHookMode { get; set; }
    }

    /// <summary>
    /// This only stores the values; unlike the real control, nothing here uses them to make a
    /// connection.
    /// </summary>
    internal class RdpClientSettings : IMsRdpClientAdvancedSettings8, IMsRdpClientSecuredSettings2
    {
        public int RDPPort { get; set; } = 3389;
        public string ClearTextPassword { get; set; }
        public int MaxReconnectAttempts { get; set; }
        public bool EnableAutoReconnect { get; set; }
        public bool RedirectDrives { get; set; }
        public bool RedirectPrinters { get; set; }
        public bool RedirectClipboard { get; set; }
        public bool RedirectSmartCards { get; set; }
        public int Compress { get; set; }
        public bool EnableCredSspSupport { get; set; }
        public int KeyboardHookMode { get; set; }
    }
}
