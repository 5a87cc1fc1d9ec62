// DevExpressLib: the maker's message-box helper; a modal message box with the buttons and default button asked.
using System;
using System.Windows.Forms;

namespace DevExpressLib.XtraMessageBoxL
{
    public static class XtraMBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, int defaultButtonIndex)
            => Show(null, text, caption, buttons, defaultButtonIndex);

        /// <summary>defaultButtonIndex is 0-based and is kept within the buttons shown.</summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, int defaultButtonIndex)
        {
            int count = buttons == MessageBoxButtons.OK ? 1
                : buttons == MessageBoxButtons.AbortRetryIgnore || buttons == MessageBoxButtons.YesNoCancel ? 3 : 2;
            int index = Math.Max(0, Math.Min(defaultButtonIndex, count - 1));
            var defaultButton = index == 0 ? MessageBoxDefaultButton.Button1
                : index == 1 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button3;
            return owner == null
                ? MessageBox.Show(text, caption, buttons, MessageBoxIcon.None, defaultButton)
                : MessageBox.Show(owner, text, caption, buttons, MessageBoxIcon.None, defaultButton);
        }
    }
}
