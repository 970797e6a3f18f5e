/*
 * Receives entries from RemoteClient instances and prints them to its own console. Constructing
 * RemoteServer starts a WebSocket server on loopback at the fixed port, with RemoteServerChannel
 * handling /log. This is the same address, port and path the client dials.
 */
using System;
using WebSocketSharp;
using System.Net;
using WebSocketSharp.Server;
using MessagePack;

namespace meldaVan.Logging
{
    public class RemoteServer
    {
        readonly WebSocketServer server;
        public RemoteServer()
        {
            server = new WebSocketServer(Host, Port);
            server.AddWebSocketService<RemoteServerChannel>("/log");
            // Replaces the library's log output with a no-op so its messages do not mix with the
            // printed entries.
            server.Log.Output = (l,s) => {};
            server.Start();
        }

        public static System.Net.IPAddress Host {get;} = System.Net.IPAddress.Loopback;

        public const int Port = 51510;
    }

    internal class RemoteServerChannel : WebSocketBehavior
    { 
        protected override void OnOpen()
        {
            Console.ForegroundColor = System.ConsoleColor.Blue;
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fffff} | {ID} Connected");
        }
        protected override void OnClose(CloseEventArgs e)
        {
            
            Console.ForegroundColor = System.ConsoleColor.DarkBlue;
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.fffff} | {ID} Disconnected");
        }
        protected override void OnMessage(MessageEventArgs e)
        {
            // Each message is one MessagePack-encoded RemoteLogObject. The program name is padded
            // to 20 characters, and types outside the four levels keep the current colour.
            var data = MessagePackSerializer.Deserialize<RemoteLogObject>(e.RawData);
            switch (data.Type)
            {
                case "debug": Console.ForegroundColor = System.ConsoleColor.Gray; break;
                case "info": Console.ForegroundColor = System.ConsoleColor.Cyan; break;
                case "warning": Console.ForegroundColor = System.ConsoleColor.Yellow; break;
                case "error": Console.ForegroundColor = System.ConsoleColor.Red; break;
                default: Console.ForegroundColor = Console.ForegroundColor; break;
            }
            
            Console.WriteLine($"{DateTime.Now:HH:mm:ss.ffff} | {data.Type,-7} | {data.Program,-20} :: {data.Message}");
        }
    }


}
