/*
 * Tests the WinRDP command-line parser, the disconnect reason texts and the main form. Arguments
 * are key=value pairs with case-insensitive keys or +name/-name switches, and values split at the
 * first equals sign. Later arguments win, and unknown ones are collected as failures while known
 * ones still apply. A help argument resets both failures and options. The form test passes parsed
 * options into MainForm and reads them back from its RDP control, including defaults when only a
 * server and title are given.
 */
using WinRDP;
using Xunit;

namespace WinRDP.Tests
{
    public class CommandLineParserTests
    {
        [Fact]
        public void OptionsAreMappedFromKeysAndSwitches()
        {
            // password=ab=cd shows that only the first equals sign separates key from value.
            var response = CommandLineParser.Parse(new[]
            {
                "SERVER=host", "port=3390", "username=me", "password=ab=cd", "colordepth=16",
                "+drives", "-winkey", "-compression", "-credssp", "+log"
            });

            Assert.True(response.Success);
            var options = response.Options;
            Assert.Equal("host", options.Server);
            Assert.Equal(3390, options.Port);
            Assert.Equal("me", options.Username);
            Assert.Equal("ab=cd", options.Password);
            Assert.Equal(ColorDepths.TrueColor16, options.ColorDepth);
            Assert.True(options.EnableDrives);
            Assert.False(options.EnableWindowsKey);
            Assert.False(options.EnableCompression);
            Assert.True(options.DisableCredentialSspSupport);
            Assert.True(options.EnableLogging);
            // colordepth=8 does not give an 8-bit depth; it maps to TrueColor32.
            Assert.Equal(ColorDepths.TrueColor32, CommandLineParser.Parse(new[] { "colordepth=8" }).Options.ColorDepth);
        }

        [Fact]
        public void LaterKeysOverrideEarlierOnes()
        {
            // Arguments are applied left to right, so -clip after +clip and the second width are
            // what remain.
            var options = CommandLineParser.Parse(new[] { "+clip", "-clip", "width=800", "width=1024" }).Options;
            Assert.False(options.EnableClipboard);
            Assert.Equal(1024, options.Width);
        }

        [Fact]
        public void UnknownKeysFailAndAreAllCollected()
        {
            var response = CommandLineParser.Parse(new[] { "bogus=1", "server=host", "+nothing" });
            Assert.False(response.Success);
            // Failures keeps the raw arguments in their original order, and Options still carries
            // the valid server.
            Assert.Equal(new[] { "bogus=1", "+nothing" }, response.Failures);
            Assert.Equal("host", response.Options.Server);
        }

        [Fact]
        public void HelpClearsFailuresAndOptions()
        {
            // help comes after one bad key and before another, yet the response has no failures
            // and Options is reset to defaults, with Server an empty string.
            var response = CommandLineParser.Parse(new[] { "bogus=1", "server=host", "help", "other=2" });
            Assert.True(response.Success);
            Assert.True(response.ShowHelp);
            Assert.Empty(response.Failures);
            Assert.Equal("", response.Options.Server);
            Assert.Contains("[default = 24]", CommandLineParser.GetHelpText());
        }
    }

    public class DisconnectReasonTextTests
    {
        [Fact]
        public void CodesGiveTheirTextAndDialogSize()
        {
            // Each disconnect code maps to a text plus the width and height of its dialog.
            var byServer = AcMstscDisconnectReasonTexts.GetText(3);
            Assert.Equal("You were disconnected by the destination machine.", byServer.Text);
            Assert.Equal(350, byServer.Width);

            var refused = AcMstscDisconnectReasonTexts.GetText(516);
            Assert.Contains("Points to check:", refused.Text);
            Assert.Equal(190, refused.Height);
            // Code 8711 shares its text with 516.
            Assert.Equal(refused.Text, AcMstscDisconnectReasonTexts.GetText(8711).Text);

            // A code with no entry gives the text Unknown error.
            Assert.Equal("Unknown error", AcMstscDisconnectReasonTexts.GetText(1).Text);
        }
    }

    public class MainFormTests
    {
        [Fact]
        public void TheFormAppliesEveryOptionToTheControl()
        {
            var options = CommandLineParser.Parse(new[]
            {
                "server=host", "port=3390", "username=me", "password=secret", "domain=corp",
                "width=800", "height=600", "colordepth=32", "maxrecons=5", "-autorecon", "+drives",
                "+printers", "-clip", "+smartcard", "-compression", "-credssp", "-winkey"
            }).Options;

            // The using block disposes the form once the checks are done.
            using (var form = new MainForm(options))
            {
                var rdp = form.Rdp;
                Assert.Equal("host", form.Text);
                Assert.Equal(new System.Drawing.Size(800, 600), form.ClientSize);
                Assert.Equal(System.Windows.Forms.DockStyle.Fill, rdp.Dock);
                // Server, user, domain, size and colour depth are set on the control itself, and
                // colordepth=32 arrives as the number 32.
                Assert.Equal(new object[] { "host", "me", "corp", 800, 600, 32 },
                    new object[] { rdp.Server, rdp.UserName, rdp.Domain, rdp.DesktopWidth, rdp.DesktopHeight, rdp.ColorDepth });
                var advanced = rdp.AdvancedSettings9;
                // Port, password, reconnect and redirection settings live in AdvancedSettings9.
                // Switches become booleans, except that -compression sets Compress to the integer
                // 0.
                Assert.Equal(new object[] { 3390, "secret", 5, false, true, true, false, true, 0, false },
                    new object[]
                    {
                        advanced.RDPPort, advanced.ClearTextPassword, advanced.MaxReconnectAttempts,
                        advanced.EnableAutoReconnect, advanced.RedirectDrives, advanced.RedirectPrinters,
                        advanced.RedirectClipboard, advanced.RedirectSmartCards, advanced.Compress,
                        advanced.EnableCredSspSupport
                    });
                // -winkey gives KeyboardHookMode 0, while the second form, without it, shows 1.
                Assert.Equal(0, rdp.SecuredSettings3.KeyboardHookMode);
            }

            // title replaces the window text that would otherwise be the server. When left unset,
            // compression and CredSsp default to on.
            using (var form = new MainForm(CommandLineParser.Parse(new[] { "server=host", "title=Demo" }).Options))
            {
                Assert.Equal("Demo", form.Text);
                Assert.Equal(1, form.Rdp.SecuredSettings3.KeyboardHookMode);
                Assert.Equal(1, form.Rdp.AdvancedSettings9.Compress);
                Assert.True(form.Rdp.AdvancedSettings9.EnableCredSspSupport);
            }
        }
    }
}
