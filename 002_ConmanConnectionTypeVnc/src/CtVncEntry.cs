using System;
using System.Diagnostics;
using System.IO;
using Conman.PluginShared;
using Conman.PluginShared.DataObjects.ConnectionTypes;
using Conman.PluginShared.Interfaces;
using Conman.PluginShared.Interfaces.ConnectionTypes;

namespace Conman.ConnectionType.Vnc {
	public class CtVncEntry : IConnectionTypeEntry {
		public string ConnectionKey { get; } = "vnc";

		public IConnectionTypeExecuteResult Execute(IStoreItemConnection item) {
			try {
				string fileDir = Path.Combine(item.StartupPath, "asm", "vnc");
				string filePath = Path.Combine(fileDir, "tvnviewer.exe");

				string str_host = " -host=" + item.GetString("server_host");
				string str_port = String.Format(" -port={0}", item.GetInt("server_port"));
				string str_password = " -password=" + item.GetString("credentials_password");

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
				return new ExecuteResult() {
					Success = false,
					Ex = ex,
				};
			}
		}
	}
}
