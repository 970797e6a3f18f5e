using System;
using System.Windows.Forms;
using meldaVan.Logging;

namespace WinRDP
{
    static class Program
    {
        /// <summary>
        /// Exits 0 after the help or the window, 1 when an argument is unknown.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            CommandLineResponse response = CommandLineParser.Parse(args);
            if (response.ShowHelp)
            {
                Console.WriteLine(CommandLineParser.GetHelpText());
                return 0;
            }

            if (!response.Success)
            {
                Console.WriteLine("Unknown arguments: " + string.Join(" ", response.Failures));
                Console.WriteLine(CommandLineParser.GetHelpText());
                return 1;
            }

            // The log file lies under logs/ beside winrdp.exe, and only +log starts it.
            if (response.Options.EnableLogging)
            {
                Log.File.StartupPath = Application.StartupPath;
            }

            Application.EnableVisualStyles();
            Application.Run(new MainForm(response.Options));
            return 0;
        }
    }
}
