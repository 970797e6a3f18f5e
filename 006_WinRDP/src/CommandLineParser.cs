/*
 * Turns the program's arguments into a CommandLineResponse. Parse walks the arguments in order.
 * ParseArg splits each one at its first '=', lowercases the key and checks it against the known
 * set. Unknown arguments are collected as failures, the help key ends the loop with a fresh
 * response, and the rest go to OptionsMapper, which converts the value and stores it on the
 * response's options. A later argument overrides an earlier one for the same setting.
 */
using System;
using System.Linq;
using MSTSCLib;

namespace WinRDP
{
    static class CommandLineParser
    {
        /// <summary>
        /// An empty array returns the defaults with Success true. An unknown argument sets Success
        /// to false, but the loop carries on, so the other arguments are still mapped and every bad
        /// one is listed in its original spelling.
        /// </summary>
        public static CommandLineResponse Parse(string[] args)
        {
            // Creating result reference
            CommandLineResponse result = new CommandLineResponse();

            // Looping through all args
            foreach (string arg in args)
            {
                // Parse Arg
                CommandLineArg parsedArg = ParseArg(arg);

                // If we have an unknown key
                if (parsedArg.IsUnknown)
                {
                    // Add failure
                    result.Failures.Add(arg);
                    result.Success = false;
                }
                else if (parsedArg.ShowHelp)
                {
                    // If we want to show help
                    // We return immediately as success, with the ShowHelp option
                    // And Clears possible failures and options
                    result.Failures.Clear();
                    // For example, 'bogus server=x help port=abc' gives Success true with no
                    // failures and an empty Server again, and port=abc is never parsed.
                    result.Success = true;
                    result.Options = new CommandLineOptions();
                    result.ShowHelp = true;
                    break;
                }
                else
                {
                    // If we have an known key
                    // At proceeding, we just map values
                    OptionsMapper(ref result, ref parsedArg);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the same text as CommandLineConstants.GenerateHelpText.
        /// </summary>
        public static string GetHelpText()
        {
            return CommandLineConstants.GenerateHelpText();
        }

        /// <summary>
        /// Only the key is lowercased and the value keeps its case, so 'Server=MyHost' gives key
        /// server and value MyHost. A key outside the known set is marked unknown, and its value is
        /// never used.
        /// </summary>
        private static CommandLineArg ParseArg(string arg)
        {
            // Spliting arg on the first =, the usage of arguments is as following:
            // USAGE: server=value
            string[] argParts = arg.Split(new[] { '=' }, 2);

            // Get key in lower invariant
            string key = argParts[0].ToLowerInvariant();

            // Value is null for "server" (no '='); "a=b=c" keeps "b=c" as the value.
            return new CommandLineArg()
            {
                Key = key,
                Value = argParts.Length == 2 ? argParts[1] : null,
                IsUnknown = !(CommandLineConstants.KnownArgumentKeys.Contains(key)),
                ShowHelp = (key == CommandLineConstants.KEY_HELP)
            };
        }

        /// <summary>
        /// Reached only with known keys other than help. Each case overwrites one field, so a
        /// repeated key keeps its last value.
        /// </summary>
        private static void OptionsMapper(ref CommandLineResponse res, ref CommandLineArg arg)
        {
            switch (arg.Key)
            {
                case CommandLineConstants.KEY_SERVER:
                    // A key given without '=' stores null here, because the string parser returns
                    // its input unchanged.
                    res.Options.Server = OptionParseString(arg.Value);
                    break;
                case CommandLineConstants.KEY_PORT:
                    // int.Parse throws for text that is not a whole number, for null when '=' is
                    // missing, and for values beyond int range. Nothing here catches the
                    // exception, so it propagates out of Parse.
                    res.Options.Port = OptionParseInt(arg.Value);
                    break;
                case CommandLineConstants.KEY_USERNAME:
                    res.Options.Username = OptionParseString(arg.Value);
                    break;
                case CommandLineConstants.KEY_PASSWORD:
                    res.Options.Password = OptionParseString(arg.Value);
                    break;
                case CommandLineConstants.KEY_DOMAIN:
                    res.Options.Domain = OptionParseString(arg.Value);
                    break;
                case CommandLineConstants.KEY_WIDTH:
                    res.Options.Width = OptionParseInt(arg.Value);
                    break;
                case CommandLineConstants.KEY_HEIGHT:
                    res.Options.Height = OptionParseInt(arg.Value);
                    break;
                case CommandLineConstants.KEY_TITLE:
                    res.Options.Title = OptionParseString(arg.Value);
                    break;
                case CommandLineConstants.KEY_COLOR_DEPTH:
                    res.Options.ColorDepth = OptionParseColorDepth(arg.Value);
                    break;
                case CommandLineConstants.KEY_MAX_RECONNECT_ATTEMPTS:
                    res.Options.MaxReconnectAttempts = OptionParseInt(arg.Value);
                    break;
                case CommandLineConstants.KEY_ENABLE_AUTO_RECONNECT:
                case CommandLineConstants.KEY_DISABLE_AUTO_RECONNECT:
                    // Both keys of a pair share one case. Comparing with the enabling key yields
                    // true for + and false for -, so '+clip -clip' ends with the clipboard off.
                    res.Options.EnableAutoReconnect = (arg.Key == CommandLineConstants.KEY_ENABLE_AUTO_RECONNECT);
                    break;
                case CommandLineConstants.KEY_ENABLE_CLIPBOARD:
                case CommandLineConstants.KEY_DISABLE_CLIPBOARD:
                    res.Options.EnableClipboard = (arg.Key == CommandLineConstants.KEY_ENABLE_CLIPBOARD);
                    break;
                case CommandLineConstants.KEY_ENABLE_DRIVES:
                case CommandLineConstants.KEY_DISABLE_DRIVES:
                    res.Options.EnableDrives = (arg.Key == CommandLineConstants.KEY_ENABLE_DRIVES);
                    break;
                case CommandLineConstants.KEY_ENABLE_PRINTERS:
                case CommandLineConstants.KEY_DISABLE_PRINTERS:
                    res.Options.EnablePrinters = (arg.Key == CommandLineConstants.KEY_ENABLE_PRINTERS);
                    break;
                case CommandLineConstants.KEY_ENABLE_SMARTCARDS:
                case CommandLineConstants.KEY_DISABLE_SMARTCARDS:
                    res.Options.EnableSmartCards = (arg.Key == CommandLineConstants.KEY_ENABLE_SMARTCARDS);
                    break;
                case CommandLineConstants.KEY_ENABLE_WINDOWSKEY:
                case CommandLineConstants.KEY_DISABLE_WINDOWSKEY:
                    res.Options.EnableWindowsKey = (arg.Key == CommandLineConstants.KEY_ENABLE_WINDOWSKEY);
                    break;
                case CommandLineConstants.KEY_DISABLE_CRED_SSP_SUPPORT:
                    res.Options.DisableCredentialSspSupport = true;
                    break;
                case CommandLineConstants.KEY_ENABLE_COMPRESSION:
                case CommandLineConstants.KEY_DISABLE_COMPRESSION:
                    res.Options.EnableCompression = (arg.Key == CommandLineConstants.KEY_ENABLE_COMPRESSION);
                    break;
                case CommandLineConstants.KEY_ENABLE_LOGGING:
                    res.Options.EnableLogging = true;
                    break;
                default:
                    // Nothing to do
                    break;
            }
        }

        #region Option Parsers

        private static string OptionParseString(string arg) => arg;

        private static int OptionParseInt(string arg) => int.Parse(arg);

        /// <summary>
        /// Matches the exact text: '16', '24' and '32' pick their depths, and anything else,
        /// including null, ' 24' or '8', falls to TrueColor32.
        /// </summary>
        private static ColorDepths OptionParseColorDepth(string arg)
        {
            switch (arg)
            {
                case "16": return ColorDepths.TrueColor16;
                case "24": return ColorDepths.TrueColor24;
                case "32": return ColorDepths.TrueColor32;
                default: return ColorDepths.TrueColor32;
            }
        }

        #endregion
    }
}
