using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmListDialog : global::System.Windows.Forms.Form
    {
        //Form은 Dispose를 재정의하여 구성 요소 목록을 정리합니다.
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Windows Form 디자이너에 필요합니다.
        private System.ComponentModel.IContainer components;

        //참고: 다음 프로시저는 Windows Form 디자이너에 필요합니다.
        //Windows Form 디자이너를 사용하여 수정할 수 있습니다. 
        //코드 편집기를 사용하여 수정하지 마세요.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            pnlTitle = new DevComponents.DotNetBar.PanelEx();
            lb = new DevComponents.DotNetBar.ListBoxAdv();
            btnSelect = new global::System.Windows.Forms.Button();
            btnExit = new global::System.Windows.Forms.Button();
            TableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
            TableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // pnlTitle
            // 
            pnlTitle.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            pnlTitle.CanvasColor = global::System.Drawing.SystemColors.Control;
            pnlTitle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            pnlTitle.DisabledBackColor = global::System.Drawing.Color.Empty;
            pnlTitle.Location = new global::System.Drawing.Point(9, 12);
            pnlTitle.Name = "pnlTitle";
            pnlTitle.Size = new global::System.Drawing.Size(203, 27);
            pnlTitle.Style.Alignment = global::System.Drawing.StringAlignment.Center;
            pnlTitle.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            pnlTitle.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            pnlTitle.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            pnlTitle.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            pnlTitle.Style.GradientAngle = 90;
            pnlTitle.TabIndex = 0;
            pnlTitle.Text = "항목을 선택하세요.";
            // 
            // lb
            // 
            lb.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            lb.AutoScroll = true;
            lb.BackgroundStyle.Class = "ListBoxAdv";
            lb.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lb.CheckStateMember = null;
            lb.ContainerControlProcessDialogKey = true;
            lb.DragDropSupport = true;
            lb.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            lb.Location = new global::System.Drawing.Point(9, 43);
            lb.Name = "lb";
            lb.Size = new global::System.Drawing.Size(203, 200);
            lb.TabIndex = 5;
            lb.Text = "ListBoxAdv1";
            // 
            // btnSelect
            // 
            btnSelect.Dock = global::System.Windows.Forms.DockStyle.Fill;
            btnSelect.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            btnSelect.ForeColor = global::System.Drawing.Color.Green;
            btnSelect.Location = new global::System.Drawing.Point(0, 0);
            btnSelect.Margin = new global::System.Windows.Forms.Padding(0, 0, 1, 0);
            btnSelect.Name = "btnSelect";
            btnSelect.Size = new global::System.Drawing.Size(100, 26);
            btnSelect.TabIndex = 6;
            btnSelect.Text = "선택";
            btnSelect.UseVisualStyleBackColor = true;
            // 
            // btnExit
            // 
            btnExit.Dock = global::System.Windows.Forms.DockStyle.Fill;
            btnExit.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            btnExit.ForeColor = global::System.Drawing.Color.Gray;
            btnExit.Location = new global::System.Drawing.Point(102, 0);
            btnExit.Margin = new global::System.Windows.Forms.Padding(1, 0, 0, 0);
            btnExit.Name = "btnExit";
            btnExit.Size = new global::System.Drawing.Size(101, 26);
            btnExit.TabIndex = 7;
            btnExit.Text = "취소";
            btnExit.UseVisualStyleBackColor = true;
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
            TableLayoutPanel1.ColumnCount = 2;
            TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.Controls.Add(btnSelect, 0, 0);
            TableLayoutPanel1.Controls.Add(btnExit, 1, 0);
            TableLayoutPanel1.Location = new global::System.Drawing.Point(9, 247);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 1;
            TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50.0f));
            TableLayoutPanel1.Size = new global::System.Drawing.Size(203, 26);
            TableLayoutPanel1.TabIndex = 0;
            // 
            // frmListDialog
            // 
            AutoScaleDimensions = new global::System.Drawing.SizeF(7.0f, 12.0f);
            AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            BackColor = global::System.Drawing.Color.White;
            ClientSize = new global::System.Drawing.Size(221, 282);
            Controls.Add(TableLayoutPanel1);
            Controls.Add(lb);
            Controls.Add(pnlTitle);
            FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
            Name = "frmListDialog";
            StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "frmListDialog";
            TopMost = true;
            TableLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        internal virtual DevComponents.DotNetBar.PanelEx pnlTitle
        {
            get
            {
                return _pnlTitle;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlTitle = value;
            }
        }

        private DevComponents.DotNetBar.PanelEx _pnlTitle;

        internal virtual DevComponents.DotNetBar.ListBoxAdv lb
        {
            get
            {
                return _lb;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler withEventsField__lb_DoubleClick = btnSelect_Click;
                var withEventsField__lb = _lb;
                if (withEventsField__lb is object)
                {
                    withEventsField__lb.DoubleClick -= withEventsField__lb_DoubleClick;
                }

                _lb = value;
                withEventsField__lb = _lb;
                if (withEventsField__lb is object)
                {
                    withEventsField__lb.DoubleClick += withEventsField__lb_DoubleClick;
                }
            }
        }

        private DevComponents.DotNetBar.ListBoxAdv _lb;

        internal virtual global::System.Windows.Forms.Button btnSelect
        {
            get
            {
                return _btnSelect;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler withEventsField__btnSelect_Click = btnSelect_Click;
                var withEventsField__btnSelect = _btnSelect;
                if (withEventsField__btnSelect is object)
                {
                    withEventsField__btnSelect.Click -= withEventsField__btnSelect_Click;
                }

                _btnSelect = value;
                withEventsField__btnSelect = _btnSelect;
                if (withEventsField__btnSelect is object)
                {
                    withEventsField__btnSelect.Click += withEventsField__btnSelect_Click;
                }
            }
        }

        private global::System.Windows.Forms.Button _btnSelect;

        internal virtual global::System.Windows.Forms.Button btnExit
        {
            get
            {
                return _btnExit;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler withEventsField__btnExit_Click = btnExit_Click;
                var withEventsField__btnExit = _btnExit;
                if (withEventsField__btnExit is object)
                {
                    withEventsField__btnExit.Click -= withEventsField__btnExit_Click;
                }

                _btnExit = value;
                withEventsField__btnExit = _btnExit;
                if (withEventsField__btnExit is object)
                {
                    withEventsField__btnExit.Click += withEventsField__btnExit_Click;
                }
            }
        }

        private global::System.Windows.Forms.Button _btnExit;

        internal virtual global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel1
        {
            get
            {
                return _TableLayoutPanel1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TableLayoutPanel1 = value;
            }
        }

        private global::System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;
    }
}
