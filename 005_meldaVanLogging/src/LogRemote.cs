/*
 * Adapts RemoteClient to ILoggerInstance by forwarding each call to its own client; StartupPath is
 * stored, but nothing here reads it.
 */
namespace meldaVan.Logging
{
    public class LogRemote : ILoggerInstance
    {
        readonly RemoteClient client = new RemoteClient();

        public void Start(string program) => client.Start(program);
        public void Stop() => client.Stop();
        public void Debug(string text) => client.Debug(text);
        public void Info(string text) => client.Info(text);
        public void Warning(string text) => client.Warning(text);
        public void Error(string text) => client.Error(text);
        public string StartupPath {get;set;}
    }
}
