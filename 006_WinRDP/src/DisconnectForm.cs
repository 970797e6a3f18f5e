using System.Drawing;
using System.Windows.Forms;

namespace WinRDP
{
    /// <summary>
    /// Tells why the connection ended, in a dialog sized for that text.
    /// </summary>
    class DisconnectForm : Form
    {
        public DisconnectForm(AcMstscDisconnectReasonTextRes reason)
        {
            Text = "Disconnected";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(reason.Width, reason.Height);
            Controls.Add(new Label { Text = reason.Text, Dock = DockStyle.Fill, Padding = new Padding(10) });
        }
    }
}
