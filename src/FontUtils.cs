using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace lanviNix
{
    public class FontUtils
    {
        public static FontFamily GetFamily(CFontFamily cFontFamily)
        {
            using (PrivateFontCollection privateFontCollection = new PrivateFontCollection())
            {
                // Reads the .ttf named by cFontFamily's string form from the font folder beside
                // the executable.
                privateFontCollection.AddFontFile(string.Format("{0}/font/{1}.ttf", Application.StartupPath, cFontFamily));
                return privateFontCollection.Families[0];
            }
        }
    }
}
