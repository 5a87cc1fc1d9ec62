// cspCalculateStructure: message box with up to three buttons; BtnIndex is the button pressed (0 when closed otherwise).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace cspCalculateStructure
{
    public class frmMyMsg : Form
    {
        public Label lblText;
        public TextBox txtMain;
        public Panel pnlBtn;
        public Button btnText1, btnText2, btnText3;

        /// <summary>1..3 for the button pressed, 0 when the form closed without one.</summary>
        public int BtnIndex;

        /// <summary>Button (1..3) that has the focus when the form opens.</summary>
        public int BtnSelect = 1;

        public frmMyMsg()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            KeyPreview = true;
            ClientSize = new Size(300, 150);

            // lblText only measures the text; txtMain shows it (scrollable, selectable).
            lblText = new Label { AutoSize = true, Visible = false };
            txtMain = new TextBox { Multiline = true, ReadOnly = true, BorderStyle = BorderStyle.None, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, BackColor = SystemColors.Control, TabStop = false };
            pnlBtn = new Panel { Dock = DockStyle.Bottom, Height = 50 };
            btnText1 = NewButton(1);
            btnText2 = NewButton(2);
            btnText3 = NewButton(3);
            var pnlText = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
            pnlText.Controls.Add(txtMain);
            Controls.Add(pnlText);
            Controls.Add(pnlBtn);
            Controls.Add(lblText);
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
        }

        private Button NewButton(int index)
        {
            var btn = new Button { Size = new Size(80, 28), Location = new Point(10 + (index - 1) * 90, 11), TabIndex = index };
            btn.Click += (s, e) => { BtnIndex = index; Close(); };
            pnlBtn.Controls.Add(btn);
            return btn;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Button b = BtnSelect == 3 ? btnText3 : BtnSelect == 2 ? btnText2 : btnText1;
            if (!b.Visible) b = btnText1;
            AcceptButton = b;
            b.Focus();
        }
    }
}
