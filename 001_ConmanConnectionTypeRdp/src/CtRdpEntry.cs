/*
 * Starts an external executable with RDP connection settings read from a stored connection item.
 * Execute reads each setting by key through the Get*Value helpers. Each helper turns a present
 * value into a space-prefixed command-line fragment and an absent one into an empty string.
 * CombineArgs joins the fragments, and the process starts from the executable's own folder.
 * Exceptions are caught and returned in the result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Conman.PluginShared.DataObjects.ConnectionTypes;
using Conman.PluginShared.Interfaces;
using Conman.PluginShared.Interfaces.ConnectionTypes;

namespace Conman.ConnectionType.Rdp
{
    public class CtRdpEntry : IConnectionTypeEntry
    {
        public string ConnectionKey { get; } = "rdp";

        /// <summary>
        /// Both the executable and its working directory are under StartupPath\asm\rdp.
        /// </summary>
        public IConnectionTypeExecuteResult Execute(IStoreItemConnection item)
        {
            var result = new ExecuteResult();
            try
            {
                var workingPath = Path.Combine(item.StartupPath, "asm", "rdp");

                var cmd = Path.Combine(workingPath, "winrdp.exe");
                // Fragments keep this list's order on the command line, and unset keys add
                // nothing. For example, port 3389 gives " port=3389", while a false +log setting,
                // whose false text is empty, adds nothing.
                var args = new List<string>()
                {
                    GetIntValue(ref item, "server_port", "port"),
                    GetStringValue(ref item, "server_host", "server"),
                    GetStringValue(ref item, "credentials_username", "username"),
                    GetStringValue(ref item, "credentials_password", "password"),
                    GetStringValue(ref item, "credentials_domain", "domain"),
                    GetIntValue(ref item, "settings_window_width", "width"),
                    GetIntValue(ref item, "settings_window_height", "height"),
                    GetBoolValue(ref item, "settings_enable_compression", "+compression", "-compression"),
                    GetIntValue(ref item, DefaultStoreItemKeysRdp.Settings_ColorDepth, "colordepth"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_AutoReconnect, "+autorecon", "-autorecon"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Drives, "+drives", "-drives"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Printers, "+printers", "-printers"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Clip, "+clip", "-clip"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Smartcard, "+smartcard", "-smartcard"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Winkey, "+winkey", "-winkey"),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Enable_Log, "+log", ""),
                    GetBoolValue(ref item, DefaultStoreItemKeysRdp.Settings_Disable_CredSspSupport, "-credssp", ""),
                    GetStringValue(ref item, "name", "title"),
                };
                var argsStr = CombineArgs(args);

                var pInfo = new ProcessStartInfo()
                {
                    WorkingDirectory = workingPath,
                    FileName = cmd,
                    Arguments = argsStr
                };
                // Launch failures are caught separately from argument-building failures, but both
                // end as Success false with the exception attached.
                try
                {
                    Process.Start(pInfo);
                    result.Success = true;
                }
                catch (Exception ex)
                {
                    result.Success = false;
                    result.Ex = ex;
                }
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.Ex = ex;
            }

            return result;
        }

        /// <summary>
        /// Each fragment already carries its own leading space, so fragments are appended without
        /// separators and empty ones are skipped.
        /// </summary>
        private string CombineArgs(List<string> args)
        {
            var sb = new StringBuilder();
            foreach (var arg in args)
            {
                if (!string.IsNullOrEmpty(arg))
                {
                    sb.Append(arg);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// A width key holding 1024 with "width" gives " width=1024".
        /// </summary>
        private string GetIntValue(ref IStoreItemConnection item, string key, string preText)
        {
            var intValNull = item.GetIntNull(key);
            if (!intValNull.HasValue)
            {
                return "";
            }

            return $" {preText}={intValNull.Value}";
        }

        /// <summary>
        /// A missing value, or an empty text for the branch taken, yields "".
        /// </summary>
        private string GetBoolValue(ref IStoreItemConnection item, string key, string valTrue, string valFalse)
        {
            var boolValNull = item.GetBoolNull(key);
            if (boolValNull.HasValue)
            {
                if (boolValNull.Value && valTrue.HasValue())
                {
                    return $" {valTrue}";
                }
                else if (!boolValNull.Value && valFalse.HasValue())
                {
                    return $" {valFalse}";
                }
            }

            return "";
        }

        /// <summary>
        /// Null and empty strings are both omitted; otherwise the value is quoted and escaped so
        /// embedded quotes and backslashes survive Windows argument parsing.
        /// </summary>
        private string GetStringValue(ref IStoreItemConnection item, string key, string preText)
        {
            var strVal = item.GetStringNull(key);
            if (string.IsNullOrEmpty(strVal))
            {
                return "";
            }

            return $" {preText}=\"{EscapeArg(strVal)}\"";
        }

        /// <summary>
        /// Backslashes are counted and written only once the next character is known. Before a
        /// quote they are doubled plus one, before other characters they stay as they are, and at
        /// the end they are doubled so the caller's closing quote stays a delimiter. For example,
        /// a\"b becomes a\\\"b and C:\dir\ becomes C:\dir\\.
        /// </summary>
        private static string EscapeArg(string val)
        {
            var sb = new StringBuilder();
            var backslashes = 0;
            foreach (var ch in val)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }

                backslashes = 0;
                sb.Append(ch);
            }

            sb.Append('\\', backslashes * 2);
            return sb.ToString();
        }
    }

    public static class StringExt
    {
        /// <summary>
        /// Used by GetBoolValue to skip empty switch texts.
        /// </summary>
        public static bool HasValue(this string val) => !string.IsNullOrEmpty(val);
    }
}
