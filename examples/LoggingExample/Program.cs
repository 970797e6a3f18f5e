/*
 * Sends entries through the remote, console and file loggers, with a RemoteServer collecting the
 * remote ones. It then waits, stops the remote logger and prints where the log file is.
 */
using System;
using System.IO;
using System.Threading;
using meldaVan.Logging;

namespace LoggingExample
{
    static class Program
    {
        static void Main()
        {
            // The collector prints every entry that a remote logger sends it.
            var server = new RemoteServer();
            Log.Remote.Start("LoggingExample");
            Log.Remote.Info("Sent through the remote logger");
            Log.Remote.Warning("A warning, sent remotely");
            Log.Remote.Error("An error, sent remotely");

            Log.Console.Debug("Written to the console");
            Log.Console.Info("Information on the console");

            // Set before the first Log.File call, so the file goes under logs/ in the program's
            // folder.
            Log.File.StartupPath = AppContext.BaseDirectory;
            Log.File.Info("Written to the log file");
            Log.File.Error("An error in the log file");

            // The loggers write from their own background tasks.
            Thread.Sleep(2000);
            // Stopped only after the wait, so the queued remote entries have been sent.
            Log.Remote.Stop();
            // Restores the console's default colours before printing the last line.
            Console.ResetColor();
            Console.WriteLine($"Log file: {Path.Combine(Log.File.StartupPath, "logs", "log.txt")}");
        }
    }
}
