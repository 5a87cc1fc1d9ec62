// Stand-in for FarPoint Spread (FarPoint.Win): cell borders that keep their sides and draw themselves.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("FarPoint.Win.Spread")]

namespace FarPoint.Win
{
    /// <summary>
    /// ComplexBorder keeps four optional sides, and Paint draws each side that is set along one
    /// edge of the cell rectangle, inside its last pixel. A side with NoBorder, an empty colour or
    /// a transparent colour draws nothing.
    /// </summary>
    public interface IBorder { }

    public enum ComplexBorderSideStyle { NoBorder, DashDotDot }

    public class ComplexBorderSide
    {
        internal readonly ComplexBorderSideStyle Style;
        internal readonly Color Color;

        public ComplexBorderSide(ComplexBorderSideStyle style, Color color)
        {
            Style = style;
            Color = color;
        }

        internal void Draw(Graphics g, int x1, int y1, int x2, int y2)
        {
            if (Style == ComplexBorderSideStyle.NoBorder || Color.IsEmpty || Color.A == 0) return;
            using (var pen = new Pen(Color) { DashStyle = DashStyle.DashDotDot })
                g.DrawLine(pen, x1, y1, x2, y2);
        }
    }

    public class ComplexBorder : IBorder
    {
        public ComplexBorder(ComplexBorderSide left, ComplexBorderSide top, ComplexBorderSide right, ComplexBorderSide bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public ComplexBorderSide Left { get; }
        public ComplexBorderSide Top { get; }
        public ComplexBorderSide Right { get; }
        public ComplexBorderSide Bottom { get; }

        internal void Paint(Graphics g, Rectangle r)
        {
            Left?.Draw(g, r.Left, r.Top, r.Left, r.Bottom - 1);
            Top?.Draw(g, r.Left, r.Top, r.Right - 1, r.Top);
            Right?.Draw(g, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            Bottom?.Draw(g, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
        }
    }
}
