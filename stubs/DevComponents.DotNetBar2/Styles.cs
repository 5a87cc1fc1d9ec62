// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar): the style objects the controls expose.
using System;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>Background/border style of a control; the solid sides are drawn by the owner.</summary>
    public class ElementStyle
    {
        /// <summary>
        /// Class and CornerType are only stored here, while DotNetBar uses them for named styles
        /// and rounded corners.
        /// </summary>
        public string Class { get; set; } = "";
        public eCornerType CornerType { get; set; }
        public Color BorderColor { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int BorderBottomWidth { get; set; }

        internal void DrawBorder(Graphics g, Rectangle r)
        {
            using (var b = new SolidBrush(BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor))
            {
                if (BorderTop == eStyleBorderType.Solid) g.FillRectangle(b, r.Left, r.Top, r.Width, Math.Max(1, BorderTopWidth));
                if (BorderBottom == eStyleBorderType.Solid) { int w = Math.Max(1, BorderBottomWidth); g.FillRectangle(b, r.Left, r.Bottom - w, r.Width, w); }
                if (BorderLeft == eStyleBorderType.Solid) g.FillRectangle(b, r.Left, r.Top, Math.Max(1, BorderLeftWidth), r.Height);
                if (BorderRight == eStyleBorderType.Solid) { int w = Math.Max(1, BorderRightWidth); g.FillRectangle(b, r.Right - w, r.Top, w, r.Height); }
            }
        }
    }

    /// <summary>A colour given directly or by a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }

        internal Color Resolve(Color fallback)
        {
            if (!Color.IsEmpty) return Color;
            // Scheme parts give fixed system colours here, not the colours of the active DotNetBar
            // colour scheme.
            switch (ColorSchemePart)
            {
                case eColorSchemePart.PanelBackground: return SystemColors.Control;
                case eColorSchemePart.PanelBorder: return SystemColors.ControlDark;
                case eColorSchemePart.PanelText: return SystemColors.ControlText;
                default: return fallback;
            }
        }
    }

    /// <summary>Panel style: gradient background, border and text colour and alignment.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }

    /// <summary>
    /// Empty here, while DotNetBar's descriptor sets the corner radii of the button shape.
    /// </summary>
    public class RoundRectangleShapeDescriptor
    {
    }
}
