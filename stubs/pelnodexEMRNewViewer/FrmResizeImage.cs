// Stand-in for the pelnodexEMRNewViewer screen module, loaded by file name: the image resize dialog (PictureBoxDrawController.SetResizeImage), a small dialog that resizes the image it was given.
using System.Drawing;
using System.Windows.Forms;

namespace pelnodexEMRNewViewer
{
    // The caller shows it with ShowDialog, then reads Accept and returnBmp.
    public class FrmResizeImage : Form
    {
        public bool Accept { get; private set; }
        public Bitmap returnBmp { get; private set; }

        // flag and size (the caller passes false, 200) are shown, not interpreted.
        public FrmResizeImage(Bitmap image, bool flag, int size)
        {
            Text = $"pelnodexEMRNewViewer - FrmResizeImage (stand-in): {image.Width}x{image.Height}, {flag}, {size}";
            var width = new NumericUpDown { Maximum = 10000, Minimum = 1, Value = image.Width };
            var height = new NumericUpDown { Maximum = 10000, Minimum = 1, Value = image.Height };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) =>
            {
                returnBmp = new Bitmap(image, (int)width.Value, (int)height.Value);
                Accept = true;
            };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { new Label { Text = "Width", AutoSize = true }, width, new Label { Text = "Height", AutoSize = true }, height, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
