/*
 * Lets a control be dragged within its parent. The drag flag and start point are static, so every
 * control set up here shares them.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace lanviNix
{
	public class MouseDragEvent_Control
	{
		public static void SetControl(Control Ctrl)
		{
			Ctrl.MouseDown += new MouseEventHandler(startDrag);
			Ctrl.MouseMove += new MouseEventHandler((sender, e) => whileDragging((Control)sender, e));
			Ctrl.MouseUp += new MouseEventHandler(endDrag);
		}

		static bool dragging = false;
		//X 값.
		static int startX = 0;
		//Y 값.
		static int startY = 0;

		static void startDrag(object sender, MouseEventArgs e)
		{
			dragging = true;
			startX = e.X;
			startY = e.Y;
		}

		static void whileDragging(Control sender, MouseEventArgs e)
		{
			if (dragging)
			{
				sender.BringToFront();
				// Pressing at (10,5) and moving to (14,5) shifts the control 4 pixels right, which
				// puts the pointer back at (10,5) in the control's coordinates.
				sender.Location = new Point(sender.Location.X + e.X - startX, sender.Location.Y + e.Y - startY);
				sender.Parent.Refresh();
			}

		}

		static void endDrag(object sender, EventArgs e)
		{
			dragging = false;
		}
	}
}
