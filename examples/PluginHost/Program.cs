/*
 * Turns key=value arguments into a StoreItemConnection, picks the RDP or VNC entry whose
 * ConnectionKey equals the connection_type value, runs it, and exits with 0 on success or 1 when
 * no entry matches or Execute fails.
 */
using System;
using System.IO;
using System.Linq;
using Conman.ConnectionType.Rdp;
using Conman.ConnectionType.Vnc;
using Conman.PluginShared;
using Conman.PluginShared.Interfaces.ConnectionTypes;

namespace PluginHost
{
    /// <summary>
    /// Does the connection manager's part: a saved connection from key=value arguments is handed
    /// to the entry whose ConnectionKey matches its connection_type.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Splitting into at most 2 parts keeps any later '=' in the value, so "password=a=b"
            // gives "a=b", and an argument without '=' gets "". A key given twice makes
            // ToDictionary throw ArgumentException.
            var values = args.Select(arg => arg.Split(new[] { '=' }, 2))
                .ToDictionary(parts => parts[0], parts => parts.Length == 2 ? parts[1] : "");
            var startupPath = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var item = new StoreItemConnection(values, startupPath);

            // GetNull returns null when the argument is missing, rather than throwing.
            var connectionType = item.GetNull(DefaultStoreItemKeys.Connection_Type);
            var entry = new IConnectionTypeEntry[] { new CtRdpEntry(), new CtVncEntry() }
                .FirstOrDefault(e => e.ConnectionKey == connectionType);
            if (entry == null)
            {
                Console.WriteLine($"No connection type '{connectionType}'.");
                return 1;
            }

            var result = entry.Execute(item);
            Console.WriteLine($"Success: {result.Success}");
            if (!result.Success)
            {
                // Ex holds the failure's exception; it is only read when Success is false.
                Console.WriteLine(result.Ex.Message);
            }

            return result.Success ? 0 : 1;
        }
    }
}
