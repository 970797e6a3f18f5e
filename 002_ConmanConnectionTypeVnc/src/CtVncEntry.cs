using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Conman.PluginShared;
using Conman.PluginShared.DataObjects.ConnectionTypes;
using Conman.PluginShared.Interfaces;
using Conman.PluginShared.Interfaces.ConnectionTypes;

namespace Conman.ConnectionType.Vnc {
	public class CtVncEntry : IConnectionTypeEntry {
		public string ConnectionKey { get; } = "vnc";

		public IConnectionTypeExecuteResult Execute(IStoreItemConnection item) {
			try {
				// The viewer runs from its own folder under the startup path.
				string fileDir = Path.Combine(item.StartupPath, "asm", "vnc");
				string filePath = Path.Combine(fileDir, "tvnviewer.exe");

				string str_host = " -host=" + Quote(item.GetString("server_host"));
				// The port is an int, so it goes unquoted, unlike host and password.
				string str_port = String.Format(" -port={0}", item.GetInt("server_port"));
				string str_password = " -password=" + Quote(item.GetString("credentials_password"));

				string arguments = str_host + str_port + str_password;

				Process.Start(new ProcessStartInfo() {
					WorkingDirectory = fileDir,
					FileName = filePath,
					Arguments = arguments,
				});
				return new ExecuteResult() {
					Success = true,
					Ex = null,
				};
			}catch (Exception ex) {
				// Any failure, such as a missing viewer executable, is returned in the result
				// instead of thrown to the caller.
				return new ExecuteResult() {
					Success = false,
					Ex = ex,
				};
			}
		}

		// Quotes a value as one argument by the Windows command-line rule: backslashes before a quote
		// or the closing quote are doubled and each quote is escaped, e.g. a "b" becomes "a \"b\"".
		private static string Quote(string value) {
			// A null value becomes an empty quoted argument "", so the switch always carries a
			// value.
			value = Regex.Replace(value ?? "", @"(\\*)""", @"$1$1\""");
			return "\"" + Regex.Replace(value, @"(\\+)\z", @"$1$1") + "\"";
		}
	}
}
