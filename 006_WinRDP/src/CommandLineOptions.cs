/*
 * Holds every setting the parser can produce, along with the values used when an argument is
 * absent. The parser overwrites fields one key at a time, and help replaces the whole object with
 * a fresh one.
 */
using System;
using MSTSCLib;

namespace WinRDP
{
    class CommandLineOptions
    {
        public string Server { get; set; } = "";
        public int Port { get; set; } = 3389;
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public string Domain { get; set; } = "";

        public string Title { get; set; } = "";
        public int Width { get; set; } = 1600;
        public int Height { get; set; } = 1200;
        /// <summary>
        /// A colordepth value other than 16, 24 or 32 gives TrueColor32, not this default of
        /// TrueColor24.
        /// </summary>
        public ColorDepths ColorDepth { get; set; } = ColorDepths.TrueColor24;

        public int MaxReconnectAttempts { get; set; } = 20;
        public Boolean EnableDrives { get; set; } = false;
        public Boolean EnablePrinters { get; set; } = false;
        public Boolean EnableClipboard { get; set; } = true;
        public Boolean EnableSmartCards { get; set; } = false;
        public Boolean EnableAutoReconnect { get; set; } = true;
        public Boolean EnableWindowsKey { get; set; } = true;
        public Boolean EnableCompression { get; set; } = true;

        /// <summary>
        /// Only the -credssp switch changes this, and no key sets it back to false.
        /// </summary>
        public Boolean DisableCredentialSspSupport { get; set; } = false;

        public Boolean EnableLogging { get; set; } = false;
    }
}
