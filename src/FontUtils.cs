/*
 * Loads a bundled TrueType file into a private font collection and hands back its first family.
 * Each call creates and keeps one more collection.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace lanviNix
{
    public class FontUtils
    {
        // The collections stay alive: a family from a disposed collection can no longer be drawn.
        private static readonly System.Collections.Generic.List<PrivateFontCollection> collections = new System.Collections.Generic.List<PrivateFontCollection>();

        public static FontFamily GetFamily(CFontFamily cFontFamily)
        {
            PrivateFontCollection privateFontCollection = new PrivateFontCollection();
            lock (collections) collections.Add(privateFontCollection);
            {
                // The file is read from a "font" folder under the startup path and named after the
                // argument's string form. Only the list add is locked.
                privateFontCollection.AddFontFile(string.Format("{0}/font/{1}.ttf", Application.StartupPath, cFontFamily));
                return privateFontCollection.Families[0];
            }
        }
    }
}
