// Stand-in for the host's spectrogram graph control: draws the rows of trace data it is given as colour lines, newest at top.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class GpsaSpectCtl : DisplayBase {
        private readonly List<double[]> _rows = new List<double[]>();

        public GpsaSpectCtl() : base(0) {
            Name = "GpsaSpectCtl";
            MaxRows = 100;
        }

        public int MaxRows { get; set; }

        public void AddRow(double[] row) {
            if (row == null)
                return;
            lock (_rows) {
                _rows.Insert(0, (double[])row.Clone());
                if (_rows.Count > MaxRows)
                    _rows.RemoveRange(MaxRows, _rows.Count - MaxRows);
            }
            RequestRedraw();
        }

        // One pixel a point and a row, scaled to the control: a row is drawn in one pass, not a rectangle a point.
        protected override void OnPaint(PaintEventArgs e) {
            System.Drawing.Graphics g = e.Graphics;
            g.Clear(Themes.BackColor);
            lock (_rows) {
                if (_rows.Count == 0)
                    return;
                int width = System.Math.Max(_rows[0].Length, 1);
                int height = System.Math.Max(MaxRows, 1);
                double span = YTop - YBottom;
                if (span == 0)
                    span = 1;
                int[] pixels = new int[width * height];
                int back = Themes.BackColor.ToArgb();
                for (int p = 0; p < pixels.Length; p++)
                    pixels[p] = back;
                for (int r = 0; r < _rows.Count && r < height; r++) {
                    double[] d = _rows[r];
                    for (int i = 0; i < width && d.Length > 0; i++) {
                        double f = System.Math.Max(0, System.Math.Min(1, (d[(int)((long)i * d.Length / width)] - YBottom) / span));
                        pixels[r * width + i] = Color.FromArgb((int)(255 * f), 0, (int)(255 * (1 - f))).ToArgb();
                    }
                }
                using (Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb)) {
                    BitmapData bits = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    for (int r = 0; r < height; r++)
                        Marshal.Copy(pixels, r * width, bits.Scan0 + r * bits.Stride, width);
                    image.UnlockBits(bits);
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    g.DrawImage(image, new Rectangle(0, 0, Width, Height));
                }
            }
        }
    }
}
