// Stand-in for the host's spectrogram graph control: draws the rows of trace data it is given as colour lines, newest at top.
using System;
using System.Collections.Generic;
using System.Drawing;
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

        public void ClearRows() {
            lock (_rows)
                _rows.Clear();
            RequestRedraw();
        }

        protected override void OnPaint(PaintEventArgs e) {
            System.Drawing.Graphics g = e.Graphics;
            g.Clear(Themes.BackColor);
            lock (_rows) {
                if (_rows.Count == 0)
                    return;
                float rowH = (float)Height / System.Math.Max(MaxRows, 1);
                double span = YTop - YBottom;
                if (span == 0)
                    span = 1;
                for (int r = 0; r < _rows.Count; r++) {
                    double[] d = _rows[r];
                    float colW = (float)Width / System.Math.Max(d.Length, 1);
                    for (int i = 0; i < d.Length; i++) {
                        double f = System.Math.Max(0, System.Math.Min(1, (d[i] - YBottom) / span));
                        using (Brush b = new SolidBrush(Color.FromArgb((int)(255 * f), 0, (int)(255 * (1 - f)))))
                            g.FillRectangle(b, i * colW, r * rowH, colW + 1, rowH + 1);
                    }
                }
            }
        }
    }
}
