/*
 * Runs the RDP and VNC connection entries against a fake viewer. Each test builds a temporary
 * StartupPath with an executable shell script under asm/{folder} and wraps key/value settings in a
 * StoreItemConnection. It then calls Execute and reads back the arguments the script received. The
 * expected lists show which settings become key=value arguments and which become +/- switches.
 * They also show that quotes, backslashes, equals signs and spaces arrive unchanged. The failure
 * tests check that errors come back through Success and Ex: one with a missing RDP viewer and one
 * with a missing VNC port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Conman.ConnectionType.Rdp;
using Conman.ConnectionType.Vnc;
using Conman.PluginShared.Interfaces;
using PluginHost;
using Xunit;

namespace UnitTests
{
    public class PluginTests
    {
        /// <summary>
        /// A temporary StartupPath whose asm/{folder}/{program} is a script that records the
        /// arguments it was started with, one a line.
        /// </summary>
        private static string StartupWithViewer(string folder, string program)
        {
            var startup = Directory.CreateTempSubdirectory().FullName;
            var dir = Directory.CreateDirectory(Path.Combine(startup, "asm", folder)).FullName;
            var script = Path.Combine(dir, program);
            // The script writes each argument on its own line to a .tmp file and then renames it
            // to .args. RecordedArgs only waits for .args to exist, so the rename means it never
            // reads a half-written list.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
            // Owner read, write and execute bits are needed so the script can be started directly
            // as a program.
            File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            return startup;
        }

        private static string[] RecordedArgs(string startup, string folder, string program)
        {
            var file = Path.Combine(startup, "asm", folder, program + ".args");
            // Waits up to about ten seconds. If the file never appears, ReadAllLines throws and
            // the test fails there.
            for (var i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(100);
            }

            return File.ReadAllLines(file);
        }

        private static IStoreItemConnection Item(string startup, params (string Key, string Value)[] values)
        {
            var dict = new Dictionary<string, string>();
            foreach (var (key, value) in values)
            {
                // Assigning through the indexer lets a later duplicate key replace an earlier one
                // instead of throwing as Add would.
                dict[key] = value;
            }

            return new StoreItemConnection(dict, startup);
        }

        [Fact]
        public void RdpEntryStartsWinRdpWithQuotedValuesAndSwitches()
        {
            var startup = StartupWithViewer("rdp", "winrdp.exe");
            var item = Item(startup,
                ("server_host", "rdp host"),
                ("server_port", "3390"),
                ("credentials_password", "a\"b=c\\"),
                ("credentials_domain", @"C:\dir"),
                ("credentials_username", ""),
                ("settings_enable_compression", "false"),
                (DefaultStoreItemKeysRdp.Settings_Enable_Clip, "true"),
                (DefaultStoreItemKeysRdp.Settings_Enable_Log, "false"),
                (DefaultStoreItemKeysRdp.Settings_Disable_CredSspSupport, "true"),
                ("name", "Office"));

            var result = new CtRdpEntry().Execute(item);

            Assert.True(result.Success);
            // Port comes before server and the empty username yields no argument. Enable flags
            // become +name or -name, except that Settings_Enable_Log set to false adds nothing.
            // Disabling CredSsp becomes -credssp, and name ends up as title.
            Assert.Equal(new[]
            {
                "port=3390", "server=rdp host", "password=a\"b=c\\", @"domain=C:\dir",
                "-compression", "+clip", "-credssp", "title=Office"
            }, RecordedArgs(startup, "rdp", "winrdp.exe"));
        }

        [Fact]
        public void RdpEntryReportsALaunchFailure()
        {
            // No asm folder is created here, so the viewer program cannot be started.
            var startup = Directory.CreateTempSubdirectory().FullName;

            var result = new CtRdpEntry().Execute(Item(startup, ("server_host", "rdp host")));

            Assert.False(result.Success);
            Assert.NotNull(result.Ex);
        }

        [Fact]
        public void VncEntryStartsTheViewerWithHostPortAndPassword()
        {
            var startup = StartupWithViewer("vnc", "tvnviewer.exe");
            var item = Item(startup, ("server_host", "127.0.0.1"), ("server_port", "5901"), ("credentials_password", "my \"se cret\" \\"));

            var result = new CtVncEntry().Execute(item);

            Assert.True(result.Success);
            Assert.Equal(new[] { "-host=127.0.0.1", "-port=5901", "-password=my \"se cret\" \\" }, RecordedArgs(startup, "vnc", "tvnviewer.exe"));
        }

        [Fact]
        public void VncEntryReportsAMissingSetting()
        {
            var startup = StartupWithViewer("vnc", "tvnviewer.exe");

            // server_port is absent, so the lookup fails and the exception is returned in the
            // result rather than thrown.
            var result = new CtVncEntry().Execute(Item(startup, ("server_host", "127.0.0.1")));

            Assert.False(result.Success);
            Assert.IsType<KeyNotFoundException>(result.Ex);
        }
    }
}
