// Stand-in for the host's CCDF graph: three traces (measured, Gaussian, reference) drawn by the
// display base, with the information bandwidth, Gaussian and reference labels written over them.
// Its axes are the CCDF's: x in dB over the range the code sets up, y the probability in percent on a
// log scale, one decade a division from 10^SclYMin to 10^SclYMax (the designer's -4 and 2: 0.0001 % to 100 %).
using System;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CcdfGraph : DisplayBase {
        public const int MarkerCount = 12;

        public CcdfGraph() : base(3) {
            for (int i = 0; i < MarkerCount; i++)
                Markers.Add(new GraphMarker { Label = (i + 1).ToString(), Mode = MarkerMode.Off });
            XUnit = "dB";
            YRef.Visible = false;
            YCenter.Visible = false;
            Graticule.XMarginLeft = 60;
        }

        /// <summary>The information bandwidth label; the view gives it the formatted value.</summary>
        /// <summary>Raised when the selected marker or its x changes on the graph.</summary>
        public event System.EventHandler SelectMarkerNumChanged;
        public event System.EventHandler SelectMarkerXChanged;
        public void RaiseSelectMarkerNumChanged() { SelectMarkerNumChanged?.Invoke(this, System.EventArgs.Empty); }
        public void RaiseSelectMarkerXChanged() { SelectMarkerXChanged?.Invoke(this, System.EventArgs.Empty); }

        /// <summary>Designer-set dirty flag, kept as set.</summary>
        public bool DirtyFlag { get; set; }

        public TextDisplay InfoBwText { get; } = new TextDisplay("Info BW", "Hz");
        public SimpleTextDisplay GaussianText { get; } = new SimpleTextDisplay("Gaussian") { Visible = false };
        public SimpleTextDisplay ReferenceText { get; } = new SimpleTextDisplay("Reference") { Visible = false };

        // The traces and markers are drawn on the CCDF's axes below, not on the base's linear ones.
        protected override bool IsTraceShown(int index) { return false; }

        protected override bool IsMarkerShown(GraphMarker marker) { return false; }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            if (SclYMax > SclYMin) YDivisions = (int)Math.Round(SclYMax - SclYMin);
            base.OnPaint(e);
        }

        private float XPixel(Rectangle r, double x) {
            return r.Left + (float)((x - XStart) / (XStop - XStart) * r.Width);
        }

        private float YPixel(Rectangle r, double percent) {
            double decade = percent > 0 ? Math.Log10(percent) : SclYMin;
            decade = Math.Max(SclYMin, Math.Min(SclYMax, decade));
            return r.Top + (float)((SclYMax - decade) / (SclYMax - SclYMin) * r.Height);
        }

        private void DrawAxes(Graphics g, Rectangle r) {
            if (XStop <= XStart || SclYMax <= SclYMin) return;
            for (int t = 0; t < Traces.Count; t++) {
                GraphTrace trace = Traces[t];
                double[] d = trace.Data;
                if (d == null || d.Length < 2 || !base.IsTraceShown(t)) continue;
                var points = new System.Collections.Generic.List<PointF>();
                for (int i = 0; i < d.Length; i++) {
                    double x = trace.StartX + i * trace.StepX;
                    if (x > XStop) break;
                    if (x >= XStart) points.Add(new PointF(XPixel(r, x), YPixel(r, d[i])));
                }
                if (points.Count > 1)
                    using (Pen p = new Pen(trace.CurrentColor))
                        g.DrawLines(p, points.ToArray());
            }
            using (Brush b = new SolidBrush(Color.White)) {
                foreach (GraphMarker m in Markers) {
                    if (m.Mode == MarkerMode.Off) continue;
                    float x = XPixel(r, m.X), y = YPixel(r, m.Y);
                    g.FillPolygon(b, new[] { new PointF(x, y), new PointF(x - 4, y - 8), new PointF(x + 4, y - 8) });
                    g.DrawString(m.Label ?? string.Empty, Font, b, x + 4, y - 20);
                }
                if (!AnnotationOn) return;
                for (int k = (int)Math.Round(SclYMax); k >= (int)Math.Round(SclYMin); k--)
                    g.DrawString(Math.Pow(10, k).ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + " %", Font, b, 0, YPixel(r, Math.Pow(10, k)) - Font.Height / 2);
            }
        }

        // The selected marker's readout (its x, then the probability the screen formats; a delta marker's from its reference),
        // at the graph's top right while it is on.
        protected override void UpdateMarkerText(Graphics g) {
            int selected = SelectedMarker is int ? (int)SelectedMarker : 1;
            if (!AnnotationOn || selected < 1 || selected > Markers.Count || Markers[selected - 1].Mode == MarkerMode.Off) return;
            TextDisplay y = MarkerReadOut.SecondLineText;
            string text = (Markers[selected - 1].Mode == MarkerMode.Delta ? "\u0394Mkr" : "Mkr") + selected + " " + MarkerReadOut.FirstLineText.Text + "  " + (y.UseExternalFormat ? y.FormatedString : y.Text);
            using (Brush b = new SolidBrush(Color.White))
                g.DrawString(text, Font, b, Graticule.DrawArea.Right - g.MeasureString(text, Font).Width, 2);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            Graphics g = e.Graphics;
            DrawAxes(g, Graticule.DrawArea);
            int y = 2;
            using (Brush b = new SolidBrush(Color.White)) {
                if (InfoBwText.Visible && AnnotationOn) {
                    g.DrawString(InfoBwText.Name + " " + (InfoBwText.UseExternalFormat ? InfoBwText.FormatedString : InfoBwText.Text), Font, b, Width / 2, y);
                    y += Font.Height;
                }
                foreach (SimpleTextDisplay t in new[] { GaussianText, ReferenceText })
                    if (t.Visible && AnnotationOn) {
                        g.DrawString(t.Name, Font, b, Width / 2, y);
                        y += Font.Height;
                    }
            }
        }

        // Designer-set marker settings, kept as set.
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }

        // Designer-set counts and selections, kept as set (the draw settings are the display base's).
        public new dynamic MkrsCount { get; set; }
        public new dynamic SelectedMarker { get; set; }
        public new dynamic SelectedTrace { get; set; }
    }
}
