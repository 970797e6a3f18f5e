/*
 * Writes each entry straight to the console on the calling thread, coloured by level; Start and
 * Stop do nothing.
 */
using System;



namespace meldaVan.Logging
{
    public class LogConsole : ILoggerInstance
    {
        public void Debug(string text) => Write("debug", text);
        public void Info(string text) => Write("info", text);
        public void Warning(string text) => Write("warning", text);
        public void Error(string text) => Write("error", text);

        /// <summary>
        /// The colour is set before writing and left in place afterwards, and an unknown type keeps
        /// the current colour. The type is padded to seven characters so messages line up, as in
        /// "info    :: text". The extra NewLine after WriteLine's own leaves a blank line between
        /// entries.
        /// </summary>
        void Write(string type, string text)
        {
            switch (type)
            {
                case "debug": Console.ForegroundColor = System.ConsoleColor.Gray; break;
                case "info": Console.ForegroundColor = System.ConsoleColor.Cyan; break;
                case "warning": Console.ForegroundColor = System.ConsoleColor.Yellow; break;
                case "error": Console.ForegroundColor = System.ConsoleColor.Red; break;
            }

            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} | {type,-7} :: {text}{Environment.NewLine}");

        }

        public string StartupPath {get;set;}

        public void Start(string programName){}
        public void Stop() {}
    }
}
