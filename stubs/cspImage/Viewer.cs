// Stand-in for the cspImage program, loaded by file name: the tablet image viewer (CsTablet.ShowViewer), a window showing the images it was given; run on its own it shows the image files named on its command line.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace cspImage
{
    // CsTablet closes an open viewer by its name before showing a new one.
    public class Viewer : Form
    {
        readonly Bitmap[] images;
        readonly PictureBox box = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        int index;

        public Viewer(Bitmap[] images, int index, Form parentForm)
        {
            this.images = images ?? new Bitmap[0];
            this.index = index;
            Name = "frmImageViewer";
            Owner = parentForm;
            Size = new Size(640, 480);
            Controls.Add(box);
            box.Click += (s, e) => { this.index++; ShowImage(); };
            ShowImage();
        }

        // Click for the next image.
        void ShowImage()
        {
            if (images.Length > 0) index = (index % images.Length + images.Length) % images.Length;
            box.Image = images.Length > 0 ? images[index] : null;
            Text = $"cspImage - Viewer (stand-in): image {(images.Length > 0 ? index + 1 : 0)} of {images.Length}";
        }

        [STAThread]
        static void Main(string[] args) => Application.Run(new Viewer(args.Select(f => new Bitmap(f)).ToArray(), 0, null));
    }
}
