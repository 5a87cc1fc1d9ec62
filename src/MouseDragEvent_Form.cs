/*
 * Moves a whole form by left-dragging one of its controls, which keeps the press point under the
 * pointer.
 */
using System.Windows.Forms;
using System.Drawing;

namespace lanviNix
{
	public class MouseDragEvent_Form
	{
		Point mousePoint;

		public MouseDragEvent_Form(Form MainForm, Control SetControl)
		{
			SetControl.MouseDown += (sender, e) =>
			{
				if (e.Button == MouseButtons.Left)
				{
					mousePoint = new Point(e.X, e.Y);
				}
			};
			SetControl.MouseMove += (sender, e) =>
			{
				if (e.Button == MouseButtons.Left)
				{
					MainForm.Left += e.X - mousePoint.X;
					MainForm.Top += e.Y - mousePoint.Y;
				}
			};
		}
	}
}
