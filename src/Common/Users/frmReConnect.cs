/*
 * A borderless-free reconnect dialog that shows a message and passes the user's exit and its own
 * first showing on to a ReconnectController given through SetController. Message can be set from
 * any thread: off the UI thread the label update is queued with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace lanviNix.Common.Users
{
    /// <summary>
    /// 재연결 시도 창: shows the ReconnectController's message while it retries the connection. The
    /// controller closes the window once the state leaves Waitng; 종료 gives up (Fail).
    /// </summary>
    public class frmReConnect : Form, IReconnect
    {
        private readonly Label lblMessage;
        private readonly Button btnExit;
        private ReconnectController controller;

        public frmReConnect()
        {
            lblMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "서버연결이 불안정해 재연결을 시도합니다..." };
            btnExit = new Button { Dock = DockStyle.Bottom, Height = 32, Text = "종료" };
            // Until SetController has run, the null-conditional call makes the button do nothing.
            btnExit.Click += (s, e) => controller?.Exit();
            Controls.Add(lblMessage);
            Controls.Add(btnExit);
            Text = "재연결";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no title-bar box, the 종료 button is the only close control the window offers.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 120);
            TopMost = true;
            ShowInTaskbar = false;
        }

        public string Message
        {
            get => lblMessage.Text;
            set
            {
                // From a worker thread the update is queued, so the setter returns before the
                // label changes.
                if (InvokeRequired)
                    BeginInvoke(new Action(() => lblMessage.Text = value));
                else
                    lblMessage.Text = value;
            }
        }

        public void SetController(ReconnectController controller)
        {
            this.controller = controller;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after base.OnShown, so the controller is told only once the window is on
            // screen.
            controller?.Shown();
        }
    }
}
