/*
 * Scrolls a Panel vertically while the left mouse button is dragged over the controls given to
 * AddEvent_VerticalMouseDrag. A press stores the cursor's screen Y and the panel's scroll value.
 * Each move sets the scroll value to that stored value plus the upward offset, limited to the
 * scrollbar range. Any release ends the drag.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using static lanviNix.modCommon;

namespace lanviNix
{
    public class PanelScrollController
    {
        private bool isDragging = false;
        private int vScrollValue = 0;
        private Point startPos;
        private int _YPosOfDrag;
        private bool _OnDragged;
        private Panel parentPanel;
        private Stopwatch sw = new Stopwatch();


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

        /// <summary>
        /// Handlers are attached on every call, without checking whether a control already has
        /// them.
        /// </summary>
        public void AddEvent_VerticalMouseDrag(Control[] dragingControls)
        {
            foreach (var control in dragingControls)
            {
                control.MouseUp += DragVertical_MouseUp;
                control.MouseMove += DragVertical_MouseMove;
                control.MouseDown += DragVertical_MouseDown;
            }
        }


        public PanelScrollController(Panel parentPanel)
        {
            this.parentPanel = parentPanel;
        }

        private void DragVertical_MouseDown(object s, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDragging = true;
                startPos = Cursor.Position;
                vScrollValue = parentPanel.VerticalScroll.Value;
                YPosOfDrag = 0;
                OnDragged = false;
            }
        }

        private void DragVertical_MouseMove(object s, MouseEventArgs e)
        {
            // A move does not check the button, so only the flag set by a left press and cleared
            // on release decides whether it scrolls.
            if (isDragging)
            {
                // Positive when the cursor is above its press point, which scrolls the panel down.
                YPosOfDrag = startPos.Y - Cursor.Position.Y;
                if ((System.Math.Abs(YPosOfDrag) > 10))
                    OnDragged = true;
                var value = YPosOfDrag + vScrollValue;
                var prop = parentPanel.VerticalScroll;
                value = Clamp(value, prop.Minimum, prop.Maximum);
                parentPanel.VerticalScroll.Value = value;
            }
        }

        private void DragVertical_MouseUp(object s, MouseEventArgs e)
        {
            isDragging = false;
        }
    }
}
