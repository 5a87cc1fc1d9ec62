/*
 * Scrolls a ScrollableControl by dragging with the left mouse button on any registered control. A
 * press records the screen cursor position and both scroll values. Each move sets the scroll
 * values to those saved values plus the cursor's offset from the press point. A release, or a move
 * without the left button, ends the drag. Registration attaches the three mouse handlers once per
 * control, and removal detaches them from all registered controls together.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class DragToScrollController
    {
        /// <summary>
        /// Set only by a left press while enabled, and cleared by a release or by a move without
        /// the left button.
        /// </summary>
        private bool isDragging = false;
        /// <summary>
        /// Scroll positions captured at the press, so each move is computed from the start of the
        /// drag rather than added up step by step.
        /// </summary>
        private int vScrollValue = 0;
        private int hScrollValue = 0;
        private Point startPos;
        /// <summary>
        /// Checked only at the press, so turning it off mid-drag does not stop a drag already
        /// running.
        /// </summary>
        private bool _DragToScrollEnabled;
        private int _XPosOfDrag;
        private int _YPosOfDrag;
        private bool _OnDragged;
        private ScrollableControl _ScrollableControl;
        private ScrollableControl ScrollableControl
        {
            get { return _ScrollableControl; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _ScrollableControl = value; }
        }
        public bool DragToScrollEnabled
        {
            get { return _DragToScrollEnabled; }
            set { _DragToScrollEnabled = value; }
        }
        public int XPosOfDrag
        {
            get { return _XPosOfDrag; }
            set { _XPosOfDrag = value; }
        }
        public int YPosOfDrag
        {
            get { return _YPosOfDrag; }
            set { _YPosOfDrag = value; }
        }
        public bool OnDragged
        {
            get { return _OnDragged; }
            set { _OnDragged = value; }
        }

        public DragToScrollController(ScrollableControl scrollableControl)
        {
            this.DragToScrollEnabled = true;
            this.ScrollableControl = scrollableControl;
        }

        /// <summary>
        /// Tracks registered controls, so a control passed again is skipped and its handlers are
        /// not attached twice.
        /// </summary>
        private List<Control> dragToControlList = new List<Control>();

        public void AddHandlerDragToControl(params Control[] dragToControls)
        {
            foreach (var control in dragToControls)
            {
                if (!dragToControlList.Contains(control))
                {
                    dragToControlList.Add(control);
                    AddHandlerToControl(control);
                }
            }
        }

        public void RemoveHandlerDragToControl()
        {
            foreach (var control in dragToControlList)
            {
                RemoveHandlerToControl(control);
            }
            dragToControlList.Clear();
        }

        private void AddHandlerToControl(Control control)
        {
            control.MouseUp += Drag_MouseUp;
            control.MouseMove += Drag_MouseMove;
            control.MouseDown += Drag_MouseDown;
        }

        private void RemoveHandlerToControl(Control control)
        {
            control.MouseUp -= Drag_MouseUp;
            control.MouseMove -= Drag_MouseMove;
            control.MouseDown -= Drag_MouseDown;
        }

        private void Drag_MouseDown(object sender, MouseEventArgs e)
        {
            if (DragToScrollEnabled)
            {
                if (e.Button == MouseButtons.Left)
                {
                    isDragging = true;
                    // Screen coordinates are used so the offset does not depend on which
                    // registered control raised the event.
                    startPos = Cursor.Position;
                    vScrollValue = ScrollableControl.VerticalScroll.Value;
                    hScrollValue = ScrollableControl.HorizontalScroll.Value;
                    XPosOfDrag = 0;
                    YPosOfDrag = 0;
                    OnDragged = false;
                }
            }
        }

        private void Drag_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDragging && e.Button == MouseButtons.Left)
            {
                // Press point minus current point. Moving the cursor up 40 pixels gives 40, and
                // with a saved vertical value of 100 the new value is 140, so the content follows
                // the cursor.
                XPosOfDrag = startPos.X - Cursor.Position.X;
                YPosOfDrag = startPos.Y - Cursor.Position.Y;
                // An offset above 10 pixels on either axis marks the gesture as a drag. It stays
                // marked even if the cursor returns, until the next press resets it.
                if ((System.Math.Abs(XPosOfDrag) > 10))
                    OnDragged = true;
                if ((System.Math.Abs(YPosOfDrag) > 10))
                    OnDragged = true;
                var h_value = XPosOfDrag + hScrollValue;
                var v_value = YPosOfDrag + vScrollValue;
                var h_prop = ScrollableControl.HorizontalScroll;
                var v_prop = ScrollableControl.VerticalScroll;
                // Limited to the scrollbar's Minimum and Maximum before it is assigned.
                h_value = Clamp(h_value, h_prop.Minimum, h_prop.Maximum);
                v_value = Clamp(v_value, v_prop.Minimum, v_prop.Maximum);
                ScrollableControl.HorizontalScroll.Value = h_value;
                ScrollableControl.VerticalScroll.Value = v_value;
            }
            else
                isDragging = false;
        }

        private void Drag_MouseUp(object sender, MouseEventArgs e)
        {
            isDragging = false;
        }
    }
}
