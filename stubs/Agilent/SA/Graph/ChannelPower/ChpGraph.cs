// Stand-in for the host's channel power graph: a spectrum display (start..stop frequency, reference
// level and scale) with the channel's band drawn as a box or arrows, the x dB band of OBW, its
// annotation texts and marker readout. The designer settings it is given are kept. Like the host's graphs it is a
// draw engine adapter (marker handlers cast it to one to redraw it).
using System;
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph.ChannelPower {
    [System.ComponentModel.DesignerCategory("")]
    public class ChpGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public ChpGraph() : base(6) {
            Markers.Clear(); // its own twelve markers, not the adapter's
            for (int i = 0; i < 12; i++) Markers.Add(new GraphMarker { Label = (i + 1).ToString(), Mode = Agilent.SA.Graph.MarkerMode.Off });
        }

        public ChpAnnotation Annotation { get; } = new ChpAnnotation();
        public ChpBarGraph DrawBarGraph { get; } = new ChpBarGraph();
        public ObwXdBBarGraph DrawObwXdBBarGraph { get; } = new ObwXdBBarGraph();
        public MarkerReadOut MarkerReadOut { get; } = new MarkerReadOut();
        public MarkerResults MarkerResults { get; } = new MarkerResults();
        public YUnitConversion YUnitConversion { get; set; } = new YUnitConversion();
        public TextDisplay RefOffset { get; } = new TextDisplay("Ref Offst", "dB") { Visible = false };

        // The bandwidths and sweep time given to the graph are the values its x axis annotation shows.
        public double Rbw { get { return Annotation.XAxis.Rbw.Value; } set { Annotation.XAxis.Rbw.Value = value; RequestRedraw(); } }
        public double Vbw { get { return Annotation.XAxis.Vbw.Value; } set { Annotation.XAxis.Vbw.Value = value; RequestRedraw(); } }
        public double SweepTime { get { return Annotation.XAxis.SweepTime.Value; } set { Annotation.XAxis.SweepTime.Value = value; RequestRedraw(); } }
        public double Attenuation { get; set; }

        public double StartFreq { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFreq { get { return XStop; } set { XStop = value; RequestRedraw(); } }

        /// <summary>Sets the x range from {start, stop} and redraws.</summary>
        public void SetStartStopFreq(double[] startStop) {
            SetStartStpFreqWithoutRefresh(startStop);
            RequestRedraw();
        }

        public void SetStartStpFreqWithoutRefresh(double[] startStop) {
            XStart = startStop[0];
            XStop = startStop[1];
        }

        public void RefreshDisplay(RefreshType type) { RequestRedraw(); }

        public void RefreshDisplay(Xsa.Presentation.DrawEngineBase.RefreshType type) { RequestRedraw(); }

        /// <summary>Takes in the annotation settings changed since the last draw.</summary>
        public void UpdateConfig() { RequestRedraw(); }

        // A marker is drawn while it is on, where it stands on its trace (at its trace point when that was set after its X).
        protected override bool IsMarkerShown(GraphMarker marker) {
            if (marker.Mode == Agilent.SA.Graph.MarkerMode.Off) return false;
            GraphTrace t = marker.TraceData;
            if (marker.XIndexSet && t != null && t.Data != null && t.Data.Length > 1) {
                marker.X = XStart + (XStop - XStart) * Math.Max(0, Math.Min(t.Data.Length - 1, marker.XIndex)) / (t.Data.Length - 1);
                marker.XIndexSet = true;
            }
            return true;
        }

        public event EventHandler SelectMarkerNumChanged;

        protected void OnSelectMarkerNumChanged() { SelectMarkerNumChanged?.Invoke(this, EventArgs.Empty); }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = XStop - XStart;
            if (span <= 0 || r.Width < 1) return;
            Func<double, float> px = x => (float)(r.Left + (x - XStart) / span * r.Width);
            if (DrawBarGraph.Visible) {
                using (Pen p = new Pen(Color.LimeGreen, 2)) {
                    foreach (ResultsPerCarrier c in DrawBarGraph.ResultsPerCarrierList) {
                        if (!c.MeasureOn) continue;
                        float lo = px(c.X - c.ReferenceBw / 2), hi = px(c.X + c.ReferenceBw / 2);
                        if (DrawBarGraph.BarVisible) e.Graphics.DrawRectangle(p, lo, r.Top + r.Height / 3, Math.Max(1, hi - lo), r.Height * 2 / 3);
                        if (DrawBarGraph.ArrowVisible) {
                            e.Graphics.DrawLine(p, lo, r.Top + r.Height / 4, lo, r.Bottom);
                            e.Graphics.DrawLine(p, hi, r.Top + r.Height / 4, hi, r.Bottom);
                            e.Graphics.DrawLine(p, lo, r.Top + r.Height / 4, hi, r.Top + r.Height / 4);
                        }
                    }
                }
            }
            if (DrawObwXdBBarGraph.Visible) {
                XdBBoundaryResults x = DrawObwXdBBarGraph.XdBBoundaryResults;
                using (Pen p = new Pen(Color.Cyan)) {
                    float lo = px(x.X - x.ReferenceBw / 2), hi = px(x.X + x.ReferenceBw / 2);
                    e.Graphics.DrawLine(p, lo, r.Top, lo, r.Bottom);
                    e.Graphics.DrawLine(p, hi, r.Top, hi, r.Bottom);
                }
            }
            if (!AnnotationOn) return;
            using (Brush b = new SolidBrush(Color.White)) {
                ChpXAxisAnnotation a = Annotation.XAxis;
                float y = r.Bottom + 4 + Font.Height;
                foreach (TextDisplay t in new[] { a.Rbw, a.Vbw, a.SweepTime }) {
                    if (!t.Visible) continue;
                    string text = t.Name + " " + (t.UseExternalFormat ? t.FormatedString : Keysight.SA.Data.UnitFormat.Format(t.Value, t.Unit));
                    e.Graphics.DrawString(text, Font, b, r.Left, y);
                    y += Font.Height;
                }
                string readout = ReadoutText;
                if (readout == null) return;
                // Right of the title on its line: in a smaller font where the graph's would run over the title.
                float left = TitleVisible && !string.IsNullOrEmpty(Title) ? r.Left + e.Graphics.MeasureString(Title, Font).Width + 8 : 0;
                float width = e.Graphics.MeasureString(readout, Font).Width;
                using (Font f = left > 0 && width > r.Right - left ? new Font(Font.FontFamily, Math.Max(6f, Font.Size * (r.Right - left) / width), Font.Style) : (Font)Font.Clone())
                    e.Graphics.DrawString(readout, f, b, Math.Max(left, r.Right - e.Graphics.MeasureString(readout, f).Width), 2);
            }
        }

        /// <summary>The readout drawn at the right above the grid: as its handler wrote it, else the selected marker's name,
        /// frequency (the value its handler gives) and Y readout; null while no marker is on.</summary>
        public string ReadoutText {
            get {
                // A screen that writes its readout through the marker results (the complex spectrum) gives its X there, and
                // a delta there reads "ΔMkr" with its level difference in dB.
                TextDisplay yLine = MarkerReadOut.SecondLineText;
                bool results = MarkerResults.IsVisible, delta = results && MarkerResults.IsDelta;
                string yText = yLine.UseExternalFormat ? yLine.FormatedString : results ? yLine.FormatValue() + " " + (delta ? "dB" : YUnit) : yLine.Text;
                return MarkerReadOut.FirstLineText.UseExternalFormat ? MarkerReadOut.FirstLineText.FormatedString + " " + yLine.FormatedString
                    : Markers.Exists(m => m.Mode != Agilent.SA.Graph.MarkerMode.Off) ? (delta ? "\u0394Mkr" + SelectedMarker : MarkerName) + " " + Keysight.SA.Data.UnitFormat.Format(results ? MarkerResults.FirstLine.Value : MarkerReadOut.FirstLineText.Value, "Hz") + " " + yText
                    : null;
            }
        }

        // The selected marker's name in the readout: ΔMkr for a delta marker, as the other screens' delta readouts read.
        private string MarkerName {
            get {
                int i = SelectedMarker - 1;
                Agilent.SA.Graph.MarkerMode mode = i >= 0 && i < Markers.Count ? Markers[i].Mode : Agilent.SA.Graph.MarkerMode.Off;
                bool delta = mode == Agilent.SA.Graph.MarkerMode.Delta || mode == Agilent.SA.Graph.MarkerMode.DeltaMarker
                    || mode == Agilent.SA.Graph.MarkerMode.DeltaV3 || mode == Agilent.SA.Graph.MarkerMode.PolarDeltaMarker
                    || mode == Agilent.SA.Graph.MarkerMode.Reference; // the OBW screens' delta marker
                return (delta ? "\u0394Mkr" : "Mkr") + SelectedMarker;
            }
        }

        // Designer settings of the draw engine, kept as given.
        public Color AnnXColor { get; set; }
        public Color AnnYColor { get; set; }
        public Color DrawAltColor { get; set; }
        public Color DrawColor { get; set; }
        public Color DrawSymColor { get; set; }
        public Color GridBackColor { get; set; }
        public Color GridBorderColor { get; set; }
        public Color GridColor { get; set; }
        public Color MkrColor { get; set; }
        public int MkrsCount { get; set; }
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }
        public short NumHDisplayLines { get; set; }
        public int NumPoints { get; set; }
        public int SelectedMarker { get; set; }
        public int SelectedTrace { get; set; }
        public Font TitleFont { get; set; }
        public Font ValueFont { get; set; }
        public ScaleType XScale { get; set; }
        public ScaleType YScale { get; set; }
    }
}
