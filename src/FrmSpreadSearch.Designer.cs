#pragma warning disable CS1591

namespace lanviNix
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class FrmSpreadSearch : global::System.Windows.Forms.Form
	{
		private global::System.ComponentModel.IContainer components;

		[global::System.Runtime.CompilerServices.AccessedThroughProperty("lblSearchTitle")]
		private global::DevComponents.DotNetBar.LabelX _lblSearchTitle;

		[global::System.Runtime.CompilerServices.AccessedThroughProperty("txtSearch")]
		private global::DevComponents.DotNetBar.Controls.TextBoxX _txtSearch;

		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnSearch")]
		private global::DevComponents.DotNetBar.ButtonX _btnSearch;

		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnExit")]
		private global::DevComponents.DotNetBar.ButtonX _btnExit;

		[global::System.Diagnostics.DebuggerNonUserCode()]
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

		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.lblSearchTitle = new global::DevComponents.DotNetBar.LabelX();
			this.txtSearch = new global::DevComponents.DotNetBar.Controls.TextBoxX();
			this.btnSearch = new global::DevComponents.DotNetBar.ButtonX();
			this.btnExit = new global::DevComponents.DotNetBar.ButtonX();
			this.SuspendLayout();
			// 
			// lblSearchTitle
			// 
			this.lblSearchTitle.BackgroundStyle.BorderBottom = global::DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.lblSearchTitle.BackgroundStyle.BorderBottomWidth = 1;
			this.lblSearchTitle.BackgroundStyle.BorderColor = global::System.Drawing.Color.Blue;
			this.lblSearchTitle.BackgroundStyle.BorderLeft = global::DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.lblSearchTitle.BackgroundStyle.BorderLeftWidth = 1;
			this.lblSearchTitle.BackgroundStyle.BorderRight = global::DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.lblSearchTitle.BackgroundStyle.BorderRightWidth = 1;
			this.lblSearchTitle.BackgroundStyle.BorderTop = global::DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.lblSearchTitle.BackgroundStyle.BorderTopWidth = 1;
			this.lblSearchTitle.BackgroundStyle.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
			this.lblSearchTitle.Location = new global::System.Drawing.Point(12, 12);
			this.lblSearchTitle.Name = "lblSearchTitle";
			this.lblSearchTitle.Size = new global::System.Drawing.Size(179, 23);
			this.lblSearchTitle.TabIndex = 0;
			this.lblSearchTitle.Text = "수진자명 검색";
			this.lblSearchTitle.TextAlignment = global::System.Drawing.StringAlignment.Center;
			// 
			// txtSearch
			// 
			this.txtSearch.Border.Class = "TextBoxBorder";
			this.txtSearch.Border.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
			this.txtSearch.ImeMode = global::System.Windows.Forms.ImeMode.Hangul;
			this.txtSearch.Location = new global::System.Drawing.Point(12, 41);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.PreventEnterBeep = true;
			this.txtSearch.Size = new global::System.Drawing.Size(128, 21);
			this.txtSearch.TabIndex = 1;
			// 
			// btnSearch
			// 
			this.btnSearch.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.btnSearch.Location = new global::System.Drawing.Point(146, 41);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new global::System.Drawing.Size(45, 21);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "검색";
			// 
			// btnExit
			// 
			this.btnExit.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
			this.btnExit.ColorTable = global::DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnExit.Location = new global::System.Drawing.Point(188, 2);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new global::System.Drawing.Size(13, 10);
			this.btnExit.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "x";
			// 
			// FrmSpreadSearch
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(7f, 12f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.White;
			this.ClientSize = new global::System.Drawing.Size(203, 75);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnSearch);
			this.Controls.Add(this.txtSearch);
			this.Controls.Add(this.lblSearchTitle);
			this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "FrmSpreadSearch";
			this.ShowInTaskbar = false;
			this.StartPosition = global::System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Form1";
			this.ResumeLayout(false);
		}

		internal virtual global::DevComponents.DotNetBar.LabelX lblSearchTitle
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				return this._lblSearchTitle;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._lblSearchTitle = value;
			}
		}
		internal virtual global::DevComponents.DotNetBar.Controls.TextBoxX txtSearch
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				return this._txtSearch;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::System.Windows.Forms.KeyEventHandler value_txtSearch_KeyDown = new global::System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyDown);
				if (this._txtSearch != null)
				{
					this._txtSearch.KeyDown -= value_txtSearch_KeyDown;
				}

				this._txtSearch = value;
				if (this._txtSearch != null)
				{
					this._txtSearch.KeyDown += value_txtSearch_KeyDown;
				}
			}
		}

		internal virtual global::DevComponents.DotNetBar.ButtonX btnSearch
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				return this._btnSearch;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::System.EventHandler value_btnSearch_Click = new global::System.EventHandler(this.ButtonX1_Click);
				if (this._btnSearch != null)
				{
					this._btnSearch.Click -= value_btnSearch_Click;
				}

				this._btnSearch = value;
				if (this._btnSearch != null)
				{
					this._btnSearch.Click += value_btnSearch_Click;
				}
			}
		}
		internal virtual global::DevComponents.DotNetBar.ButtonX btnExit
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				return this._btnExit;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				global::System.EventHandler value_btnExit_Click = new global::System.EventHandler(this.btnExit_Click);
				if (this._btnExit != null)
				{
					this._btnExit.Click -= value_btnExit_Click;
				}

				this._btnExit = value;
				if (this._btnExit != null)
				{
					this._btnExit.Click += value_btnExit_Click;
				}
			}
		}
	}
}
#pragma warning restore CS1591
