/*
 * Defines the command-line keywords, their help descriptions and the set the parser checks keys
 * against, and formats those descriptions into the help screen. The parser lowercases keys before
 * comparing them, so every keyword here is lowercase, and an uppercase constant could never match.
 * Switch keys carry a leading + or - to turn a feature on or off, while value keys expect
 * key=value. The defaults quoted in the help strings are text only; the real defaults live in the
 * initializers of CommandLineOptions, so the two must be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WinRDP
{
    class CommandLineConstants
    {
        /// <summary>
        /// The parser flags any key missing from this set as unknown, so a new keyword must be
        /// added here as well as to the mapper's switch. The set uses the default case-sensitive
        /// string comparison, which matches the lowercased keys. The help key is in the set too;
        /// without it, help would be reported as a failure before the help check is reached. The
        /// constants can be used above their declarations because const values are fixed at compile
        /// time.
        /// </summary>
        public static HashSet<string> KnownArgumentKeys { get; } = new HashSet<string>()
        {
            CommandLineConstants.KEY_HELP,
            CommandLineConstants.KEY_SERVER,
            CommandLineConstants.KEY_PORT,
            CommandLineConstants.KEY_USERNAME,
            CommandLineConstants.KEY_PASSWORD,
            CommandLineConstants.KEY_DOMAIN,
            CommandLineConstants.KEY_TITLE,
            CommandLineConstants.KEY_WIDTH,
            CommandLineConstants.KEY_HEIGHT,
            CommandLineConstants.KEY_COLOR_DEPTH,
            CommandLineConstants.KEY_MAX_RECONNECT_ATTEMPTS,
            CommandLineConstants.KEY_ENABLE_DRIVES,
            CommandLineConstants.KEY_DISABLE_DRIVES,
            CommandLineConstants.KEY_ENABLE_PRINTERS,
            CommandLineConstants.KEY_DISABLE_PRINTERS,
            CommandLineConstants.KEY_ENABLE_CLIPBOARD,
            CommandLineConstants.KEY_DISABLE_CLIPBOARD,
            CommandLineConstants.KEY_ENABLE_SMARTCARDS,
            CommandLineConstants.KEY_DISABLE_SMARTCARDS,
            CommandLineConstants.KEY_ENABLE_AUTO_RECONNECT,
            CommandLineConstants.KEY_DISABLE_AUTO_RECONNECT,
            CommandLineConstants.KEY_ENABLE_WINDOWSKEY,
            CommandLineConstants.KEY_DISABLE_WINDOWSKEY,
            CommandLineConstants.KEY_ENABLE_COMPRESSION,
            CommandLineConstants.KEY_DISABLE_COMPRESSION,
            CommandLineConstants.KEY_DISABLE_CRED_SSP_SUPPORT,
            CommandLineConstants.KEY_ENABLE_LOGGING,
        };

        // Keys
        public const string KEY_HELP = "help";

        /// <summary>
        /// Value keys: each is given as key=value, and the text after the first '=' becomes the
        /// value.
        /// </summary>
        public const string KEY_SERVER = "server";
        public const string KEY_PORT = "port";
        public const string KEY_USERNAME = "username";
        public const string KEY_PASSWORD = "password";
        public const string KEY_DOMAIN = "domain";

        /// <summary>
        /// Window keys: width and height values go through int.Parse, colordepth is matched as the
        /// literal text 16, 24 or 32, and title is taken as text.
        /// </summary>
        public const string KEY_TITLE = "title";
        public const string KEY_WIDTH = "width";
        public const string KEY_HEIGHT = "height";
        public const string KEY_COLOR_DEPTH = "colordepth";

        /// <summary>
        /// maxrecons takes a number. The rest are switches given with no '=', in +/- pairs where
        /// the last one given wins.
        /// </summary>
        public const string KEY_MAX_RECONNECT_ATTEMPTS = "maxrecons";
        public const string KEY_ENABLE_DRIVES = "+drives";
        public const string KEY_DISABLE_DRIVES = "-drives";
        public const string KEY_ENABLE_PRINTERS = "+printers";
        public const string KEY_DISABLE_PRINTERS = "-printers";
        public const string KEY_ENABLE_CLIPBOARD = "+clip";
        public const string KEY_DISABLE_CLIPBOARD = "-clip";
        public const string KEY_ENABLE_SMARTCARDS = "+smartcard";
        public const string KEY_DISABLE_SMARTCARDS = "-smartcard";
        public const string KEY_ENABLE_AUTO_RECONNECT = "+autorecon";
        public const string KEY_DISABLE_AUTO_RECONNECT = "-autorecon";
        public const string KEY_ENABLE_WINDOWSKEY = "+winkey";
        public const string KEY_DISABLE_WINDOWSKEY = "-winkey";
        public const string KEY_ENABLE_COMPRESSION = "+compression";
        public const string KEY_DISABLE_COMPRESSION = "-compression";
        /// <summary>
        /// Disabling credential SSP has no + partner; its option starts false and can only be set
        /// to true.
        /// </summary>
        public const string KEY_DISABLE_CRED_SSP_SUPPORT = "-credssp";

        /// <summary>
        /// Logging likewise has only an enabling form.
        /// </summary>
        public const string KEY_ENABLE_LOGGING = "+log";

        // Help text
        private const string KEY_HELP_TEXT = "This menu :)";

        /// <summary>
        /// Descriptions printed on the help screen; each pairs with the key constant of the same
        /// name without the _TEXT suffix.
        /// </summary>
        private const string KEY_SERVER_TEXT = "Server IP-Address or Hostname (string)";
        private const string KEY_PORT_TEXT = "Port number for server [default = 3389] (int)";
        private const string KEY_USERNAME_TEXT = "Username to local or domain user (string)";
        private const string KEY_PASSWORD_TEXT = "Password for th user (string)";
        private const string KEY_DOMAIN_TEXT = "Domain name to authenticate against (string)";

        private const string KEY_TITLE_TEXT = "Window title, if empty, will use Server [default = empty] (string)";
        /// <summary>
        /// The 1600 quoted here matches the initializer in CommandLineOptions; changing either
        /// means changing both.
        /// </summary>
        private const string KEY_WIDTH_TEXT = "Width of the remote window [default = 1600] (int)";
        private const string KEY_HEIGHT_TEXT = "Height of the remote window [default = 1200] (int)";
        /// <summary>
        /// The parser does not reject other values; anything besides 16, 24 and 32 maps to
        /// TrueColor32.
        /// </summary>
        private const string KEY_COLOR_DEPTH_TEXT = "Color Depth of display on remote session, possible 16, 24, 32 [default = 24] (int)";

        /// <summary>
        /// The 20 quoted here mirrors the MaxReconnectAttempts initializer.
        /// </summary>
        private const string KEY_MAX_RECONNECT_ATTEMPTS_TEXT = "Max Reconnect Attempts, if connection failes [default = 20] (int)";
        /// <summary>
        /// In each enable/disable pair the two defaults are opposites that describe the same
        /// Boolean in CommandLineOptions. For drives, enable says false and disable says true,
        /// matching EnableDrives = false.
        /// </summary>
        private const string KEY_ENABLE_DRIVES_TEXT = "Enable Drives on remote session [default = false] (switch)";
        private const string KEY_DISABLE_DRIVES_TEXT = "Disable Drives on remote session [default = true] (switch)";
        private const string KEY_ENABLE_PRINTERS_TEXT = "Enable Printers on remote session [default = false] (switch)";
        private const string KEY_DISABLE_PRINTERS_TEXT = "Disable Printers on remote session [default = true] (switch)";
        private const string KEY_ENABLE_CLIPBOARD_TEXT = "Enable Clipboard on remote session [default = true] (switch)";
        private const string KEY_DISABLE_CLIPBOARD_TEXT = "Disable Clipboard on remote session [default = false] (switch)";
        private const string KEY_ENABLE_SMARTCARDS_TEXT = "Enable Smartcards on remote session [default = false] (switch)";
        private const string KEY_DISABLE_SMARTCARDS_TEXT = "Disable Smartcards on remote session [default = true] (switch)";
        private const string KEY_ENABLE_AUTO_RECONNECT_TEXT = "Enable Auto Reconnect if connection failes [default = true] (switch)";
        private const string KEY_DISABLE_AUTO_RECONNECT_TEXT = "Disable Auto Reconnect if connection failes [default = false] (switch)";
        private const string KEY_ENABLE_WINDOWSKEY_TEXT = "Enable Windows Key on remote session [default = true] (switch)";
        private const string KEY_DISABLE_WINDOWSKEY_TEXT = "Disable Windows Key on remote session [default = false] (switch)";
        private const string KEY_ENABLE_COMPRESSION_TEXT = "Enable Compression on remote session [default = true] (switch)";
        private const string KEY_DISABLE_COMPRESSION_TEXT = "Disable Compression on remote session [default = false] (switch)";
        private const string KEY_DISABLE_CRED_SSP_SUPPORT_TEXT = "Disable Credential SSP Support on remote session [default = false] (switch)";
        /// <summary>
        /// Constants ending in TEXT2 are printed on their own row under a description, not beside a
        /// key.
        /// </summary>
        private const string KEY_DISABLE_CRED_SSP_SUPPORT_TEXT2 = "{should only be disabled if connecting to an old server pre. 2008}";

        private const string KEY_ENABLE_LOGGING_TEXT = "Enable creating a log file for all events and handlers while running";
        private const string KEY_ENABLE_LOGGING_TEXT2 = "{Should only be enabled for debugging purposes}";


        /// <summary>
        /// Builds the help screen in a fixed order: a header with the help key, then the SERVER,
        /// WINDOW and SWITCHES sections. Within SWITCHES the enabling switches come first, then a
        /// blank line, then the disabling ones. Only the keys written out below appear, so a key
        /// added to the set but not here is accepted yet undocumented.
        /// </summary>
        public static string GenerateHelpText()
        {
            StringBuilder helpSb = new StringBuilder();

            // Append Line separator before menu
            helpSb.Append(Environment.NewLine);

            // Version
            helpSb.Append("Help for WinRDP v1.0.0" + Environment.NewLine);
            // {0,-18} left-aligns the key in an 18-character column, so every ' - ' separator
            // lines up; 'help' (4 characters) gets 14 trailing spaces. A key longer than 18
            // characters would push its row out of line.
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_HELP, KEY_HELP_TEXT, Environment.NewLine));

            // Append section separator
            helpSb.Append(Environment.NewLine);
            // The dashed separator lines are fixed-length literals and do not depend on the
            // console width.
            helpSb.Append("SERVER -------------------------------------------------------------------------------------------------------" + Environment.NewLine);

            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_SERVER, KEY_SERVER_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_PORT, KEY_PORT_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_USERNAME, KEY_USERNAME_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_PASSWORD, KEY_PASSWORD_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DOMAIN, KEY_DOMAIN_TEXT, Environment.NewLine));
            // The reconnect limit is listed under SERVER although its constant is grouped with the
            // switches.
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_MAX_RECONNECT_ATTEMPTS, KEY_MAX_RECONNECT_ATTEMPTS_TEXT, Environment.NewLine));

            // Append section separator
            helpSb.Append(Environment.NewLine);
            helpSb.Append("WINDOW -------------------------------------------------------------------------------------------------------" + Environment.NewLine);

            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_TITLE, KEY_TITLE_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_WIDTH, KEY_WIDTH_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_HEIGHT, KEY_HEIGHT_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_COLOR_DEPTH, KEY_COLOR_DEPTH_TEXT, Environment.NewLine));


            // Append section separator
            helpSb.Append(Environment.NewLine);
            helpSb.Append("SWITCHES -----------------------------------------------------------------------------------------------------" + Environment.NewLine);

            // Enabling switches
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_AUTO_RECONNECT, KEY_ENABLE_AUTO_RECONNECT_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_DRIVES, KEY_ENABLE_DRIVES_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_PRINTERS, KEY_ENABLE_PRINTERS_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_CLIPBOARD, KEY_ENABLE_CLIPBOARD_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_SMARTCARDS, KEY_ENABLE_SMARTCARDS_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_WINDOWSKEY, KEY_ENABLE_WINDOWSKEY_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_COMPRESSION, KEY_ENABLE_COMPRESSION_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_ENABLE_LOGGING, KEY_ENABLE_LOGGING_TEXT, Environment.NewLine));
            // An empty string padded to 21 characters plus the two leading spaces fills 23
            // columns. That equals two spaces, the 18-wide key column and ' - ', so the note
            // starts directly under the description above it.
            helpSb.Append(String.Format("  {0,-21}{1}{2}", "", KEY_ENABLE_LOGGING_TEXT2, Environment.NewLine));

            // Append empty line
            helpSb.Append(Environment.NewLine);

            // Disabling switches
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_AUTO_RECONNECT, KEY_DISABLE_AUTO_RECONNECT_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_DRIVES, KEY_DISABLE_DRIVES_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_PRINTERS, KEY_DISABLE_PRINTERS_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_CLIPBOARD, KEY_DISABLE_CLIPBOARD_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_SMARTCARDS, KEY_DISABLE_SMARTCARDS_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_WINDOWSKEY, KEY_DISABLE_WINDOWSKEY_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_COMPRESSION, KEY_DISABLE_COMPRESSION_TEXT, Environment.NewLine));
            helpSb.Append(String.Format("  {0,-18} - {1}{2}", KEY_DISABLE_CRED_SSP_SUPPORT, KEY_DISABLE_CRED_SSP_SUPPORT_TEXT, Environment.NewLine));
            // Uses the same 23-column indent as the logging note, which places this note under the
            // credential SSP description.
            helpSb.Append(String.Format("  {0,-21}{1}{2}", "", KEY_DISABLE_CRED_SSP_SUPPORT_TEXT2, Environment.NewLine));

            // The text starts with a newline and ends with one after the last row, so a caller can
            // print it as it is.
            return helpSb.ToString();
        }
    }
}
