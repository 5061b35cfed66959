using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

namespace ImageCapture
{
    public class ImageCapture
    {
        public static bool GetImageCapture(string path)
        {
            try
            {

                // Only the screen containing the origin point is captured, so other monitors are
                // left out.
                Rectangle bounds = Screen.GetBounds(Point.Empty);
                using (Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.CopyFromScreen(Point.Empty, Point.Empty, bounds.Size);
                    }
                    // The extension is always appended, so "shot.jpg" becomes "shot.jpg.jpg".
                    bitmap.Save(path + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }

            catch (Exception)
            {
                // Any failure gives false, and the exception details are dropped.
                return false;

            }
            return true;
        }

    }
}
