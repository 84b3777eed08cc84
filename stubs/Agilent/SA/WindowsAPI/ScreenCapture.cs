// Stand-in for the host's ScreenCapture: writes the image of a window to a file, scaled.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Agilent.SA.WindowsAPI {
    public class ScreenCapture {
        /// <summary>Draws the window's control into a bitmap, scales it by scale and saves it in the format given.</summary>
        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format, float scale) {
            Control c = Control.FromHandle(handle);
            if (c == null || c.Width <= 0 || c.Height <= 0)
                return;
            using (Bitmap full = new Bitmap(c.Width, c.Height)) {
                c.DrawToBitmap(full, new Rectangle(0, 0, c.Width, c.Height));
                int w = Math.Max(1, (int)(c.Width * scale)), h = Math.Max(1, (int)(c.Height * scale));
                using (Bitmap scaled = new Bitmap(full, w, h))
                    scaled.Save(filename, format);
            }
        }
    }
}
