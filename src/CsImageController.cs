/*
 * Keeps an editable copy of an image that can be rotated, zoomed and saved. baseImage holds the
 * rotated but unscaled pixels, and each SetScale rebuilds changedImage from it, so repeated zooms
 * do not add up rounding loss. Callers construct it with an image, call SetRotate and SetScale in
 * any order, read GetImage for display, may Save, and finally call Dispose. GetStretchAndScaleSize
 * is a separate static helper that fits one size inside another in 1% steps.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace lanviNix
{
    /// <summary>
    /// Class CsImageController
    /// </summary>
    public class CsImageController
    {
        /// <summary>
        /// Enum Rotate
        /// </summary>
        public enum Rotate
        {
            /// <summary>
            /// The left
            /// </summary>
            left = 270,
            /// <summary>
            /// The right
            /// </summary>
            right = 90
        }

        /// <summary>
        /// Holds the rotated, unscaled source. Only SetRotate and Dispose change it.
        /// </summary>
        private System.Drawing.Image baseImage;
        /// <summary>
        /// GetImage hands out this image. SetScale and Dispose dispose it, so a reference obtained
        /// earlier becomes unusable after either call.
        /// </summary>
        private System.Drawing.Image changedImage;
        /// <summary>
        /// Holds the last zoom percentage after clamping. 100 means original size.
        /// </summary>
        public int scale;

        /// <summary>
        /// Initializes a new instance of the <see cref="CsImageController"/> class.
        /// </summary>
        /// <param name="image">The image.</param>
        public CsImageController(System.Drawing.Image image)
        {
            scale = 100;
            // Both fields are new Bitmap copies, so the caller's image can be disposed
            // independently of this object.
            baseImage = new System.Drawing.Bitmap(image);
            changedImage = new System.Drawing.Bitmap(image);
        }

        /// <summary>
        /// Sets the rotate.
        /// </summary>
        /// <param name="rotate">The rotate.</param>
        public void SetRotate(Rotate rotate)
        {
            // Both images turn the same way, so the current zoom is kept without a rebuild. A
            // 90-degree turn swaps width and height, and later SetScale calls measure from
            // baseImage.
            if (rotate == Rotate.left)
            {
                baseImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                changedImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
            }
            else
            {
                baseImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                changedImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            }
        }

        /// <summary>
        /// Sets the scale.
        /// </summary>
        /// <param name="scale">The scale.</param>
        public void SetScale(int scale)
        {
            this.scale = scale;
            // Clamps the value to 1 through 300 percent. For example, 500 becomes 300, and 0 or a
            // negative value becomes 1.
            if (scale > 300)
            {
                scale = 300;
            }

            if (scale <= 0)
            {
                scale = 1;
            }
            this.scale = scale;

            // For example, an 800x600 base at 150 gives 1200x900, and at 1 it gives 8x6. checked
            // makes an overflowing cast throw instead of wrapping.
            int width = checked((int)Math.Round(baseImage.Size.Width * (scale / 100d)));
            int height = checked((int)Math.Round(baseImage.Size.Height * (scale / 100d)));
            // Releases the old scaled bitmap before its replacement is created.
            ImageDispose(ref changedImage);
            changedImage = new System.Drawing.Bitmap(baseImage, new System.Drawing.Size(width, height));
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <returns>System.Drawing.Image.</returns>
        public System.Drawing.Image GetImage()
        {
            return changedImage;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns><c>true</c> if XXXX, <c>false</c> otherwise.</returns>
        public bool Save()
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.DefaultExt = "jpg";
            saveFile.Filter = "File Images (*.jpg;*.jpeg;) | *.jpg;*.jpeg; |PNG Images | *.png |GIF Images | *.GIF";
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                string extension = System.IO.Path.GetExtension(saveFile.FileName).ToLowerInvariant();
                // The chosen file's extension decides the format. Anything other than .jpg, .jpeg
                // or .gif, including no extension, is written as PNG.
                changedImage.Save(saveFile.FileName, extension == ".jpg" || extension == ".jpeg" ? System.Drawing.Imaging.ImageFormat.Jpeg : extension == ".gif" ? System.Drawing.Imaging.ImageFormat.Gif : System.Drawing.Imaging.ImageFormat.Png);
                saveFile.Dispose();
                return true;
            }
            else
            {
                saveFile.Dispose();
                return false;
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // Both fields are null afterwards, so a second Dispose does nothing.
            ImageDispose(ref baseImage);
            ImageDispose(ref changedImage);
        }

        /// <summary>
        /// Images the dispose.
        /// </summary>
        /// <param name="image">The image.</param>
        private void ImageDispose(ref System.Drawing.Image image)
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
        }

        /// <summary>
        /// Gets the size of the stretch and scale.
        /// </summary>
        /// <param name="changeSize">Size of the change.</param>
        /// <param name="standardSize">Size of the standard.</param>
        /// <returns>System.Drawing.Size.</returns>
        public static System.Drawing.Size GetStretchAndScaleSize(System.Drawing.Size changeSize, System.Drawing.Size standardSize)
        {
            System.Drawing.Size minimumSize = default;
            // The shrink branch runs when either side is larger than the target. Otherwise the
            // size already fits and is grown instead.
            if (changeSize.Width > standardSize.Width | changeSize.Height > standardSize.Height)
            {
                // Keeps shrinking while either side is still at or above the target, so the result
                // is strictly smaller on both sides. For example, 1000x500 against 800x800 goes
                // 990x495, then 980x490, and so on until the width is below 800.
                while (changeSize.Width >= standardSize.Width | changeSize.Height >= standardSize.Height)
                {
                    System.Drawing.Size previousSize = changeSize;
                    changeSize.Width = checked((int)Math.Round(changeSize.Width - changeSize.Width * 0.01d));
                    changeSize.Height = checked((int)Math.Round(changeSize.Height - changeSize.Height * 0.01d));
                    // When rounding leaves the size unchanged, as with small values where 1%
                    // rounds away, one pixel is taken off each side so the loop still makes
                    // progress.
                    if (changeSize == previousSize)
                    {
                        changeSize.Width -= 1;
                        changeSize.Height -= 1;
                    }
                }
            }
            else
            {
                // Grows in 1% steps while both sides fit, remembering the last size that fitted.
                // For example, a size equal to the target is stored, grown once, and then
                // restored.
                while (changeSize.Width <= standardSize.Width && changeSize.Height <= standardSize.Height)
                {
                    minimumSize = changeSize;
                    changeSize.Width = checked((int)Math.Round(changeSize.Width + changeSize.Width * 0.010d));
                    changeSize.Height = checked((int)Math.Round(changeSize.Height + changeSize.Height * 0.010d));
                    if (changeSize == minimumSize)
                    {
                        changeSize.Width += 1;
                        changeSize.Height += 1;
                    }
                }
                // minimumSize holds the last size that fitted, so the step that overshot is
                // undone.
                if (minimumSize != default(System.Drawing.Size))
                {
                    changeSize = minimumSize;
                }
            }

            return changeSize;
        }
    }
}
