// Stand-in for the pelnodexEMRAuth module, loaded by file name: the signature pad (clsSign.GetSignBuffer, SetupSignpad), a window to sign with the mouse that saves the signature where it was told.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace pelnodexEMRAuth
{
    public class clsEMRAuth
    {
        // Modal; OK after drawing writes the signature as a JPEG to imgfile. Closing it without a signature writes nothing, which the caller reads as not signed.
        public void EMRSignRequest(ref string imgfile, ref string folderfile)
        {
            using (var pad = new SignPad(imgfile, folderfile)) pad.ShowDialog();
        }

        public void EMRSignPadSetup(string basePath) => StandIn.Open(MethodBase.GetCurrentMethod(), basePath);

        // Certificate login (clsCert.Login): no certificate store here; a user with an id and a name signs in.
        public bool EMRCertLogin(string id, string name, bool reLogin) => !string.IsNullOrWhiteSpace(id) && !string.IsNullOrWhiteSpace(name);

        // Signing (clsCert.Request): the "signature" is the SHA-256 of the XML in Base64, under a stand-in certificate name; empty XML is not signed.
        public bool EMRCertSign(string xml, ref string signed, ref string cert)
        {
            if (string.IsNullOrEmpty(xml)) return false;
            using (var sha = System.Security.Cryptography.SHA256.Create())
                signed = Convert.ToBase64String(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(xml)));
            cert = "pelnodexEMRAuth stand-in";
            return true;
        }
    }

    internal class SignPad : Form
    {
        readonly Bitmap ink = new Bitmap(400, 200);
        Point? last;
        bool signed;

        public SignPad(string imgfile, string folderfile)
        {
            Text = $"pelnodexEMRAuth - sign pad (stand-in): {imgfile}";
            ClientSize = new Size(400, 230);
            using (var g = Graphics.FromImage(ink)) g.Clear(Color.White);
            var box = new PictureBox { Dock = DockStyle.Fill, Image = ink };
            box.MouseDown += (s, e) => last = e.Location;
            box.MouseUp += (s, e) => last = null;
            box.MouseMove += (s, e) =>
            {
                if (last == null) return;
                using (var g = Graphics.FromImage(ink)) g.DrawLine(Pens.Black, last.Value, e.Location);
                last = e.Location;
                signed = true;
                box.Invalidate();
            };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) =>
            {
                if (!signed) return;
                // The caller joins the path with backslashes; a FileStream (not GDI+) opens it, so the runtime's path mapping applies.
                int cut = imgfile.LastIndexOfAny(new[] { '\\', '/' });
                if (cut > 0) Directory.CreateDirectory(imgfile.Substring(0, cut));
                using (var fs = File.Create(imgfile)) ink.Save(fs, ImageFormat.Jpeg);
            };
            Controls.Add(box);
            Controls.Add(ok);
        }
    }
}
