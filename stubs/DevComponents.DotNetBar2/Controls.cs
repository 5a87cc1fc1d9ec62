// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar): ButtonX, LabelX, PanelEx, ListBoxAdv and TextBoxItem on WinForms controls.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace DevComponents.DotNetBar
{
    public class ButtonX : Button
    {
        /// <summary>
        /// ColorTable, Shape and Style are only stored and leave the WinForms button drawing
        /// unchanged, while ButtonX in DotNetBar renders with them.
        /// </summary>
        public eButtonColor ColorTable { get; set; }
        public RoundRectangleShapeDescriptor Shape { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public Color TextColor { get => ForeColor; set => ForeColor = value; }
    }

    public class LabelX : Label
    {
        private StringAlignment textAlignment;

        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get => textAlignment;
            set
            {
                textAlignment = value;
                TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter
                    : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            BackgroundStyle.DrawBorder(e.Graphics, ClientRectangle);
        }
    }

    /// <summary>Panel that paints its Text over a gradient background, as set in Style.</summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        /// <summary>
        /// CanvasColor, ColorSchemeStyle and DisabledBackColor are never read in this stub, whereas
        /// DotNetBar's PanelEx paints with DisabledBackColor while disabled.
        /// </summary>
        public Color DisabledBackColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (r.Width > 0 && r.Height > 0)
            {
                Color c1 = Style.BackColor1.Resolve(BackColor);
                using (var b = new LinearGradientBrush(r, c1, Style.BackColor2.Resolve(c1), Style.GradientAngle))
                    e.Graphics.FillRectangle(b, r);
                if (Style.Border != eBorderType.None)
                    using (var p = new Pen(Style.BorderColor.Resolve(SystemColors.ControlDark)))
                        e.Graphics.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
                using (var sf = new StringFormat { Alignment = Style.Alignment, LineAlignment = StringAlignment.Center })
                using (var tb = new SolidBrush(Style.ForeColor.Resolve(ForeColor)))
                    e.Graphics.DrawString(Text, Font, tb, r, sf);
            }
            base.OnPaint(e);
        }
    }

    public class ListBoxAdv : ListBox
    {
        public bool AutoScroll { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public string CheckStateMember { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
    }

    /// <summary>A text box item for bars; its events are those of the hosted TextBox.</summary>
    public class TextBoxItem : Component
    {
        public TextBoxX TextBox { get; } = new TextBoxX();

        public event MouseEventHandler MouseUp { add => TextBox.MouseUp += value; remove => TextBox.MouseUp -= value; }
        public event System.EventHandler GotFocus { add => TextBox.GotFocus += value; remove => TextBox.GotFocus -= value; }
        public event System.EventHandler LostFocus { add => TextBox.LostFocus += value; remove => TextBox.LostFocus -= value; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) TextBox.Dispose();
            base.Dispose(disposing);
        }
    }
}
