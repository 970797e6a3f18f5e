// Stand-in for Windows' Remote Desktop ActiveX control (mstscax.dll, used through the interop
// namespaces MSTSCLib and AxMSTSCLib), which neither Linux nor Mono has; it is not rebuilt. It
// holds only the members WinRDP uses. Connect() opens a plain TCP connection to Server:RDPPort
// instead of an RDP session, and the control paints one line of its state.
using System;
using System.Drawing;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using MSTSCLib;

namespace AxMSTSCLib
{
    public delegate void IMsTscAxEvents_OnDisconnectedEventHandler(object sender, IMsTscAxEvents_OnDisconnectedEvent e);

    public class IMsTscAxEvents_OnDisconnectedEvent
    {
        public int discReason;

        public IMsTscAxEvents_OnDisconnectedEvent(int discReason)
        {
            this.discReason = discReason;
        }
    }

    public class AxMsRdpClient9NotSafeForScripting : Control
    {
        // The control's disconnect reasons for the three ways the connection ends here.
        private const int ByServer = 3;
        private const int DnsLookupFailed = 260;
        private const int SocketConnectFailed = 516;

        private readonly RdpClientSettings settings = new RdpClientSettings();
        private bool connected;

        public string Server { get; set; } = "";
        public string UserName { get; set; } = "";
        public string Domain { get; set; } = "";
        public int DesktopWidth { get; set; }
        public int DesktopHeight { get; set; }
        public int ColorDepth { get; set; }
        public IMsRdpClientAdvancedSettings8 AdvancedSettings9 => settings;
        public IMsRdpClientSecuredSettings2 SecuredSettings3 => settings;

        public event EventHandler OnConnected;
        public event IMsTscAxEvents_OnDisconnectedEventHandler OnDisconnected;

        /// <summary>
        /// Connects off the UI thread; OnConnected and OnDisconnected are raised on it.
        /// </summary>
        public void Connect()
        {
            var server = Server;
            var port = settings.RDPPort;
            new Thread(() =>
            {
                var reason = ConnectAndWait(server, port);
                BeginInvoke((Action)(() => SetConnected(false, () => OnDisconnected?.Invoke(this, new IMsTscAxEvents_OnDisconnectedEvent(reason)))));
            }) { IsBackground = true }.Start();
        }

        private int ConnectAndWait(string server, int port)
        {
            var isConnected = false;
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(server, port);
                    isConnected = true;
                    BeginInvoke((Action)(() => SetConnected(true, () => OnConnected?.Invoke(this, EventArgs.Empty))));
                    var buffer = new byte[4096];
                    while (client.GetStream().Read(buffer, 0, buffer.Length) > 0)
                    {
                    }

                    return ByServer;
                }
            }
            catch (SocketException ex) when (!isConnected && (ex.SocketErrorCode == SocketError.HostNotFound
                || ex.SocketErrorCode == SocketError.NoData || ex.SocketErrorCode == SocketError.TryAgain))
            {
                return DnsLookupFailed;
            }
            catch (Exception)
            {
                return isConnected ? ByServer : SocketConnectFailed;
            }
        }

        private void SetConnected(bool value, Action raise)
        {
            connected = value;
            Invalidate();
            raise();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var state = $"{Server}:{settings.RDPPort}, user {UserName}, {DesktopWidth}x{DesktopHeight}, {ColorDepth} bpp: "
                + (connected ? "connected" : "not connected");
            e.Graphics.DrawString(state, Font, Brushes.Black, 10, 10);
        }
    }
}
