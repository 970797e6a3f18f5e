/*
 * Holds one shared instance of each sink. The static constructor creates them on first use of Log,
 * and starts only the file sink's background writer.
 */
using System;

namespace meldaVan.Logging
{
    public static class Log
    {
        public static string MinLogLevel { get; set; }
        public static LogFile File { get; private set; }
        public static LogConsole Console { get; }
        public static LogRemote Remote { get; }

        static Log()
        {
            Console = new LogConsole();
            Remote = new LogRemote();
            File = new LogFile();
            File.Start("");
        }
    }
}
