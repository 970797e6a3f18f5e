/*
 * Contract shared by the console, file and remote sinks: start, stop and one call per level.
 */
namespace meldaVan.Logging
{
    public interface ILoggerInstance
    {
        string StartupPath {get;set;}
        void Start(string programName);
        void Stop();
        void Debug(string text);
        void Info(string text);
        void Warning(string text);
        void Error(string text);
    }
}
