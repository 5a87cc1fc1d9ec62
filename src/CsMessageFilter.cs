/*
 * Implements a Windows Forms message filter that lets every message through.
 */
using System.Windows.Forms;

namespace lanviNix
{
    public class CsMessageFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }
    }
}
