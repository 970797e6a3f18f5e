using System;
using System.IO;
using System.Threading;
using meldaVan.Logging;
using Xunit;

namespace UnitTests
{
    public class LoggingTests
    {
        private static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }

            return condition();
        }

        [Fact]
        public void LogFileWritesQueuedEntriesUnderTheStartupPath()
        {
            var startup = Directory.CreateTempSubdirectory().FullName;
            var file = Path.Combine(startup, "logs", "log.txt");
            var log = new LogFile { StartupPath = startup };
            log.Start("tests");
            log.Warning("first");
            log.Info("second");

            Assert.True(WaitFor(() => File.Exists(file) && File.ReadAllLines(file).Length == 2));
            log.Stop();
            var lines = File.ReadAllLines(file);
            Assert.EndsWith("| warning :: first", lines[0]);
            Assert.EndsWith("| info    :: second", lines[1]);
        }

        [Fact]
        public void RemoteEntriesArePrintedByTheServer()
        {
            var output = new StringWriter();
            var synchronized = TextWriter.Synchronized(output);
            Func<string> printed = () => { lock (synchronized) return output.ToString(); };
            var original = Console.Out;
            Console.SetOut(synchronized);
            try
            {
                var server = new RemoteServer();
                var log = new LogRemote();
                log.Start("tests");
                log.Error("over the wire");

                Assert.True(WaitFor(() => printed().Contains("over the wire")));
                log.Stop();
                Assert.Matches(@"\| error   \| tests\s+:: over the wire", printed());
            }
            finally
            {
                Console.SetOut(original);
            }
        }
    }
}
