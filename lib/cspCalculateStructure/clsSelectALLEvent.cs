// cspCalculateStructure: handlers that select a text box's whole text when it is entered or first clicked.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace cspCalculateStructure
{
    public static class clsSelectALLEvent
    {
        // Boxes whose first click since entering has already selected everything.
        private static readonly HashSet<object> Clicked = new HashSet<object>();

        public static void SelectAll_Enter(object sender, EventArgs e)
        {
            Clicked.Remove(sender);
            SelectAll(sender);
        }

        public static void SelectAll_Leave(object sender, EventArgs e) => Clicked.Remove(sender);

        /// <summary>The first click after entering selects all; later clicks place the caret as usual.</summary>
        public static void SelectAll_MouseUp(object sender, MouseEventArgs e)
        {
            if (Clicked.Add(sender)) SelectAll(sender);
        }

        private static void SelectAll(object sender)
        {
            // A hosted editor (not a TextBoxBase itself) selects through its inner text box.
            TextBoxBase box = sender as TextBoxBase ?? (sender as Control)?.Controls.OfType<TextBoxBase>().FirstOrDefault();
            box?.SelectAll();
        }
    }
}
