/*
 * Lets the user move a control by dragging it, or a separate handle control, with the left mouse
 * button. DragMove hooks the handle's mouse events through its dragingControl setter. A left press
 * records the target's location and the screen cursor position. Each move places the target at
 * that location plus the cursor's offset since the press, and a left release stops the movement.
 * The outer MouseController holds no state of its own.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace lanviNix
{
    public class MouseController
    {
        public MouseController()
        {
        }

        public class DragMove
        {
            private bool leftClicked;
            private Control _parentControl;
            private Control parentControl
            {
                get { return _parentControl; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                set { _parentControl = value; }
            }
            private Control _targetControl;
            private Control targetControl
            {
                get { return _targetControl; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                set { _targetControl = value; }
            }

            /// <summary>
            /// Setting this moves the three handlers from the previous handle to the new one.
            /// Removing them with fresh delegate instances works because delegates compare equal by
            /// target and method.
            /// </summary>
            private Control _dragingControl;
            private Control dragingControl
            {
                get { return _dragingControl; }
                [MethodImpl(MethodImplOptions.Synchronized)]
                set
                {
                    var PanelTitle_MouseDown_Handler = new MouseEventHandler(Panel1_MouseDown);
                    var DragingControl_MouseMove_Handler = new MouseEventHandler(DragingControl_MouseMove);
                    var PanelTitle_MouseUp_Handler = new MouseEventHandler(Panel1_MouseUp);

                    if (_dragingControl != null)
                    {
                        var control = _dragingControl;
                        control.MouseDown -= PanelTitle_MouseDown_Handler;
                        control.MouseMove -= DragingControl_MouseMove_Handler;
                        control.MouseUp -= PanelTitle_MouseUp_Handler;
                    }

                    _dragingControl = value;
                    if (_dragingControl != null)
                    {
                        var control = _dragingControl;
                        control.MouseDown += PanelTitle_MouseDown_Handler;
                        control.MouseMove += DragingControl_MouseMove_Handler;
                        control.MouseUp += PanelTitle_MouseUp_Handler;
                    }
                }
            }

            public DragMove(Control parentControl, Control targetControl, Control dragingControl = null)
            {
                this.parentControl = parentControl;
                this.targetControl = targetControl;
                // With no handle given, the target itself is the drag surface.
                this.dragingControl = dragingControl ?? targetControl;
            }

            private Point pos_control;
            private Point pos_mouse;
            private void Panel1_MouseDown(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                {
                    leftClicked = true;
                    pos_control = targetControl.Location;
                    // Screen coordinates are used because the event's own coordinates are relative
                    // to the handle. The handle may move with the target, which would distort the
                    // offset.
                    pos_mouse = Cursor.Position;
                }
            }
            private void DragingControl_MouseMove(object sender, MouseEventArgs e)
            {
                // The button is not checked here, so movement follows the flag set by the press
                // and cleared by a left release.
                if (leftClicked)
                {
                    int xDrag = Cursor.Position.X - pos_mouse.X;
                    int yDrag = Cursor.Position.Y - pos_mouse.Y;

                    // Example: a target at (50, 20) and a cursor moved from (300, 200) to (330,
                    // 190) give a new location of (80, 10).
                    var xPos = pos_control.X + xDrag;
                    var yPos = pos_control.Y + yDrag;

                    targetControl.Location = new Point(xPos, yPos);
                }
            }
            private void Panel1_MouseUp(object sender, MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left)
                    leftClicked = false;
            }
        }
    }
}
