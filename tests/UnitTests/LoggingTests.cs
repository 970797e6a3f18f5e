/*
 * Checks two log sinks. The first is a file log that writes queued entries to logs/log.txt under
 * its StartupPath. The second is a remote log whose entries show up in captured console output.
 * Writing happens after the log calls return, so both tests poll with WaitFor. Each then calls
 * Start a second time and sends a burst of entries to check that order holds and nothing is lost.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using meldaVan.Logging;
using Xunit;

namespace UnitTests
{
    public class LoggingTests
    {
        /// <summary>
        /// Polls every 100 ms, at most 100 times, so it gives up after about ten seconds. It
        /// returns one last check, so a condition that turns true during the final sleep still
        /// counts.
        /// </summary>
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
            // A new temp directory per run keeps the line counts exact, because an older log.txt
            // would break the length checks.
            var startup = Directory.CreateTempSubdirectory().FullName;
            var file = Path.Combine(startup, "logs", "log.txt");
            var log = new LogFile { StartupPath = startup };
            log.Start("tests");
            log.Warning("first");
            log.Info("second");

            // The && short-circuits, so a file that does not exist yet reads as not ready instead
            // of reaching ReadAllLines.
            Assert.True(WaitFor(() => File.Exists(file) && File.ReadAllLines(file).Length == 2));

            // Started again, one writer goes on and keeps the entries in order.
            log.Start("tests");
            var numbers = Enumerable.Range(0, 10000).ToArray();
            foreach (var number in numbers)
            {
                log.Debug(number.ToString());
            }

            // The expected count is 2 earlier lines plus the 10000 numbered entries.
            Assert.True(WaitFor(() => File.ReadAllLines(file).Length == 10002));
            log.Stop();
            var lines = File.ReadAllLines(file);
            Assert.EndsWith("| warning :: first", lines[0]);
            Assert.EndsWith("| info    :: second", lines[1]);
            // The message is the last space-separated token of each line. Comparing the parsed
            // numbers with the range proves the order and that no entry was dropped or duplicated.
            Assert.Equal(numbers, lines.Skip(2).Select(line => int.Parse(line.Split(' ').Last())));
        }

        [Fact]
        public void RemoteEntriesArePrintedByTheServer()
        {
            var output = new StringWriter();
            var synchronized = TextWriter.Synchronized(output);
            // Reads the underlying StringWriter while holding a lock on the synchronized wrapper
            // object.
            Func<string> printed = () => { lock (synchronized) return output.ToString(); };
            var original = Console.Out;
            // Redirects the console so the printed entries can be inspected, and the finally block
            // puts the real console back for other tests.
            Console.SetOut(synchronized);
            try
            {
                var server = new RemoteServer();
                var log = new LogRemote();
                log.Start("tests");
                log.Error("over the wire");

                Assert.True(WaitFor(() => printed().Contains("over the wire")));

                // Started again, one loop goes on sending the entries in order.
                log.Start("tests");
                var numbers = Enumerable.Range(0, 30).ToArray();
                foreach (var number in numbers)
                {
                    log.Debug($"entry {number}");
                }

                Assert.True(WaitFor(() => printed().Contains("entry 29")));
                log.Stop();
                // The level is padded to a fixed width, and \s+ accepts any padding after the
                // source name.
                Assert.Matches(@"\| error   \| tests\s+:: over the wire", printed());
                // Collects every "entry N" number in the order it appears in the output. Equality
                // with 0..29 shows the entries arrived in order and once each.
                Assert.Equal(numbers, Regex.Matches(printed(), @"entry (\d+)").Select(m => int.Parse(m.Groups[1].Value)));
            }
            finally
            {
                Console.SetOut(original);
            }
        }
    }
}
