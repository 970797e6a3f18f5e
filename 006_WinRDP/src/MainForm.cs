/*
 * Shows one remote desktop session in a window built from the parsed command-line options. The
 * constructor copies the options onto the control before anything connects, hooks the connect and
 * disconnect events, and starts Connect only from Shown, once the window is on screen. A
 * disconnect is logged, the reason is shown in a modal DisconnectForm, and the window then closes
 * itself; Program runs this form with Application.Run, so closing it ends the program. LogEvent is
 * the only writer to the log, and it writes only when logging was turned on.
 */
using System.Drawing;
using System.Windows.Forms;
using AxMSTSCLib;
using meldaVan.Logging;

namespace WinRDP
{
    /// <summary>
    /// The remote desktop window: the control filling it connects once the window is shown, and
    /// the window closes after the disconnect dialog.
    /// </summary>
    class MainForm : Form
    {
        private readonly CommandLineOptions options;

        internal AxMsRdpClient9NotSafeForScripting Rdp { get; } = new AxMsRdpClient9NotSafeForScripting();

        public MainForm(CommandLineOptions options)
        {
            this.options = options;
            // A null or empty title falls back to the server name as the caption.
            Text = string.IsNullOrEmpty(options.Title) ? options.Server : options.Title;
            // The same Width and Height become the remote desktop size in ApplyOptions, so the
            // session fits the client area.
            ClientSize = new Size(options.Width, options.Height);

            Rdp.Dock = DockStyle.Fill;
            Controls.Add(Rdp);
            ApplyOptions();

            Rdp.OnConnected += (sender, e) => LogEvent("Connected");
            Rdp.OnDisconnected += RdpOnDisconnected;
            Shown += (sender, e) =>
            {
                LogEvent($"Connecting to {options.Server}:{options.Port}");
                Rdp.Connect();
            };
        }

        private void ApplyOptions()
        {
            Rdp.Server = options.Server;
            Rdp.UserName = options.Username;
            Rdp.Domain = options.Domain;
            Rdp.DesktopWidth = options.Width;
            Rdp.DesktopHeight = options.Height;
            // The enum's value is the bits per pixel, so TrueColor24 sets 24.
            Rdp.ColorDepth = (int)options.ColorDepth;

            var advanced = Rdp.AdvancedSettings9;
            advanced.RDPPort = options.Port;
            advanced.ClearTextPassword = options.Password;
            advanced.MaxReconnectAttempts = options.MaxReconnectAttempts;
            advanced.EnableAutoReconnect = options.EnableAutoReconnect;
            advanced.RedirectDrives = options.EnableDrives;
            advanced.RedirectPrinters = options.EnablePrinters;
            advanced.RedirectClipboard = options.EnableClipboard;
            advanced.RedirectSmartCards = options.EnableSmartCards;
            // Compress takes an int, so the flag becomes 1 or 0.
            advanced.Compress = options.EnableCompression ? 1 : 0;
            // The option is inverted: CredSSP stays enabled unless it is disabled explicitly.
            advanced.EnableCredSspSupport = !options.DisableCredentialSspSupport;

            Rdp.SecuredSettings3.KeyboardHookMode = options.EnableWindowsKey ? 1 : 0;
        }

        private void RdpOnDisconnected(object sender, IMsTscAxEvents_OnDisconnectedEvent e)
        {
            LogEvent($"Disconnected, reason code {e.discReason}");
            // GetText supplies both the message and the dialog size that DisconnectForm uses for
            // its client area.
            using (var dialog = new DisconnectForm(AcMstscDisconnectReasonTexts.GetText(e.discReason)))
            {
                // ShowDialog blocks until the user dismisses the dialog, so Close runs only
                // afterwards.
                dialog.ShowDialog(this);
            }

            Close();
        }

        private void LogEvent(string text)
        {
            if (options.EnableLogging)
            {
                // Program sets Log.File.StartupPath only when EnableLogging is set, the same flag
                // that is checked here.
                Log.File.Info(text);
            }
        }
    }
}
