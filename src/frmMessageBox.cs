/*
 * Shows a borderless, topmost, centered dialog with a title, read-only text and up to three
 * buttons, and records in Result which button closed it. The constructor fills in the texts and
 * collapses any unused button columns. When the dialog is shown, focus goes to the button chosen
 * by buttonSelectIndex.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace lanviNix
{
	public class frmMessageBox : Form
	{
		public enum CsMessageResult
		{
			NotSelect,
			SelectButton1,
			SelectButton2,
			SelectButton3
		}

		private System.ComponentModel.IContainer components;

		internal System.Windows.Forms.Panel pnl_outLine_left;

		internal System.Windows.Forms.Panel pnl_outLine_right;

		internal System.Windows.Forms.Panel pnl_outLine_bottom;

		internal System.Windows.Forms.Panel pnl_outLine_top;

		internal PanelEx pnlTitle;

		internal TextBoxX txt;

		internal TableLayoutPanel tlpnl;

		internal ButtonX btn3;

		internal ButtonX btn2;

		internal ButtonX btn1;

		public CsMessageResult Result;

		private readonly int buttonSelectIndex;

		public frmMessageBox(string title, string text, string button1Text, string button2Text, string button3Text, int buttonSelectIndex)
		{
			Shown += frmMessageBox_Shown;
			InitializeComponent();
			pnlTitle.Text = title;
			txt.Text = text;
			btn1.Text = button1Text;
			btn2.Text = button2Text;
			btn3.Text = button3Text;
			// CompareString treats null as an empty string, so a null or empty label sets the
			// column width to zero and hides that button.
			if (Operators.CompareString(button2Text, null!, false) == 0)
			{
				tlpnl.ColumnStyles[1].Width = 0f;
			}
			if (Operators.CompareString(button3Text, null!, false) == 0)
			{
				tlpnl.ColumnStyles[2].Width = 0f;
			}
			this.buttonSelectIndex = buttonSelectIndex;
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void InitializeComponent()
		{
			pnl_outLine_left = new System.Windows.Forms.Panel();
			pnl_outLine_right = new System.Windows.Forms.Panel();
			pnl_outLine_bottom = new System.Windows.Forms.Panel();
			pnl_outLine_top = new System.Windows.Forms.Panel();
			pnlTitle = new PanelEx();
			txt = new TextBoxX();
			tlpnl = new TableLayoutPanel();
			btn3 = new ButtonX();
			btn2 = new ButtonX();
			btn1 = new ButtonX();
			tlpnl.SuspendLayout();
			SuspendLayout();
			// pnl_outLine_left
			pnl_outLine_left.BackColor = SystemColors.Highlight;
			pnl_outLine_left.Dock = DockStyle.Left;
			pnl_outLine_left.Location = new Point(0, 5);
			pnl_outLine_left.Name = "pnl_outLine_left";
			pnl_outLine_left.Size = new Size(5, 414);
			pnl_outLine_left.TabIndex = 8;
			// pnl_outLine_right
			pnl_outLine_right.BackColor = SystemColors.Highlight;
			pnl_outLine_right.Dock = DockStyle.Right;
			pnl_outLine_right.Location = new Point(540, 5);
			pnl_outLine_right.Name = "pnl_outLine_right";
			pnl_outLine_right.Size = new Size(5, 414);
			pnl_outLine_right.TabIndex = 7;
			// pnl_outLine_bottom
			pnl_outLine_bottom.BackColor = SystemColors.Highlight;
			pnl_outLine_bottom.Dock = DockStyle.Bottom;
			pnl_outLine_bottom.Location = new Point(0, 419);
			pnl_outLine_bottom.Name = "pnl_outLine_bottom";
			pnl_outLine_bottom.Size = new Size(545, 5);
			pnl_outLine_bottom.TabIndex = 6;
			// pnl_outLine_top
			pnl_outLine_top.BackColor = SystemColors.Highlight;
			pnl_outLine_top.Dock = DockStyle.Top;
			pnl_outLine_top.Location = new Point(0, 0);
			pnl_outLine_top.Name = "pnl_outLine_top";
			pnl_outLine_top.Size = new Size(545, 5);
			pnl_outLine_top.TabIndex = 5;
			// pnlTitle
			pnlTitle.CanvasColor = SystemColors.Control;
			pnlTitle.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			pnlTitle.DisabledBackColor = Color.Empty;
			pnlTitle.Dock = DockStyle.Top;
			pnlTitle.Font = new Font("맑은 고딕", 18f, FontStyle.Bold, GraphicsUnit.Point, 129);
			pnlTitle.Location = new Point(5, 5);
			pnlTitle.Name = "pnlTitle";
			pnlTitle.Size = new Size(535, 62);
			pnlTitle.Style.Alignment = StringAlignment.Center;
			pnlTitle.Style.BackColor1.Color = Color.White;
			pnlTitle.Style.BackColor2.Color = Color.White;
			pnlTitle.Style.Border = eBorderType.SingleLine;
			pnlTitle.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			pnlTitle.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			pnlTitle.Style.GradientAngle = 90;
			pnlTitle.TabIndex = 9;
			pnlTitle.Text = "Title";
			// txt
			txt.BackColor = Color.White;
			txt.Border.Class = "TextBoxBorder";
			txt.Border.CornerType = eCornerType.Square;
			txt.Font = new Font("맑은 고딕", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 129);
			txt.Location = new Point(12, 73);
			txt.Multiline = true;
			txt.Name = "txt";
			txt.PreventEnterBeep = true;
			txt.ReadOnly = true;
			txt.Size = new Size(522, 259);
			txt.TabIndex = 13;
			txt.TabStop = false;
			txt.Text = "Text";
			// tlpnl
			tlpnl.ColumnCount = 3;
			tlpnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tlpnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tlpnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			tlpnl.Controls.Add(btn3, 2, 0);
			tlpnl.Controls.Add(btn2, 1, 0);
			tlpnl.Controls.Add(btn1, 0, 0);
			tlpnl.Location = new Point(12, 338);
			tlpnl.Name = "tlpnl";
			tlpnl.RowCount = 1;
			tlpnl.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tlpnl.Size = new Size(522, 76);
			tlpnl.TabIndex = 0;
			// btn3
			btn3.AccessibleRole = AccessibleRole.PushButton;
			btn3.BackColor = Color.CornflowerBlue;
			btn3.ColorTable = eButtonColor.BlueOrb;
			btn3.Dock = DockStyle.Fill;
			btn3.Font = new Font("맑은 고딕", 12f, FontStyle.Regular, GraphicsUnit.Point, 129);
			btn3.Location = new Point(351, 3);
			btn3.Name = "btn3";
			btn3.Shape = new RoundRectangleShapeDescriptor();
			btn3.Size = new Size(168, 70);
			btn3.Style = eDotNetBarStyle.StyleManagerControlled;
			btn3.TabIndex = 2;
			btn3.Text = "ButtonX3";
			btn3.TextColor = Color.White;
			btn3.Click += btn_Click;
			// btn2
			btn2.AccessibleRole = AccessibleRole.PushButton;
			btn2.BackColor = Color.CornflowerBlue;
			btn2.ColorTable = eButtonColor.BlueOrb;
			btn2.Dock = DockStyle.Fill;
			btn2.Font = new Font("맑은 고딕", 12f, FontStyle.Regular, GraphicsUnit.Point, 129);
			btn2.Location = new Point(177, 3);
			btn2.Name = "btn2";
			btn2.Shape = new RoundRectangleShapeDescriptor();
			btn2.Size = new Size(168, 70);
			btn2.Style = eDotNetBarStyle.StyleManagerControlled;
			btn2.TabIndex = 1;
			btn2.Text = "ButtonX2";
			btn2.TextColor = Color.White;
			btn2.Click += btn_Click;
			// btn1
			btn1.AccessibleRole = AccessibleRole.PushButton;
			btn1.BackColor = Color.CornflowerBlue;
			btn1.ColorTable = eButtonColor.BlueOrb;
			btn1.Dock = DockStyle.Fill;
			btn1.Font = new Font("맑은 고딕", 12f, FontStyle.Regular, GraphicsUnit.Point, 129);
			btn1.Location = new Point(3, 3);
			btn1.Name = "btn1";
			btn1.Shape = new RoundRectangleShapeDescriptor();
			btn1.Size = new Size(168, 70);
			btn1.Style = eDotNetBarStyle.StyleManagerControlled;
			btn1.TabIndex = 0;
			btn1.Text = "ButtonX1";
			btn1.TextColor = Color.White;
			btn1.Click += btn_Click;
			// frmMessageBox
			AutoScaleDimensions = new SizeF(7f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			ClientSize = new Size(545, 424);
			Controls.Add(tlpnl);
			Controls.Add(txt);
			Controls.Add(pnlTitle);
			Controls.Add(pnl_outLine_left);
			Controls.Add(pnl_outLine_right);
			Controls.Add(pnl_outLine_bottom);
			Controls.Add(pnl_outLine_top);
			FormBorderStyle = FormBorderStyle.None;
			Name = "frmMessageBox";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Form1";
			TopMost = true;
			tlpnl.ResumeLayout(false);
			ResumeLayout(false);
		}

		private void btn_Click(object? sender, EventArgs e)
		{
			// The sender's Name is matched against the three buttons. Clicking btn2 gives index 1,
			// plus one makes 2, which is SelectButton2; a name that is not found gives -1 + 1 = 0,
			// which is NotSelect.
			int num = Array.IndexOf(new string[3] { btn1.Name, btn2.Name, btn3.Name }, NewLateBinding.LateGet(sender, null!, "Name", new object[0], null!, null!, null!) as string) + 1;
			Result = (CsMessageResult)num;
			Close();
		}

		private void frmMessageBox_Shown(object? sender, EventArgs e)
		{
			ImeMode = ImeMode.Alpha;
			// The index is zero-based here: 1 focuses btn2, 2 focuses btn3, and any other value,
			// including 0, focuses btn1.
			switch (buttonSelectIndex)
			{
			case 1:
				btn2.Focus();
				break;
			case 2:
				btn3.Focus();
				break;
			default:
				btn1.Focus();
				break;
			}
		}
	}
}
