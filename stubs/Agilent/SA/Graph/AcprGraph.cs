// Stand-in for the host's ACP graph: a spectrum display with the carriers' and offsets' power bars
// (each band as a box up to its power, and its limit line when on), the annotation texts and the
// marker readout. The designer settings it is given are kept.
using System;
using System.Drawing;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class AcprGraph : DisplayBase {
        public AcprGraph() : base(3) {
            for (int i = 0; i < 12; i++) Markers.Add(new GraphMarker { Label = (i + 1).ToString(), Mode = Agilent.SA.Graph.MarkerMode.Off });
        }

        public ChpAnnotation Annotation { get; } = new ChpAnnotation();
        public AcprBarCollection Bars { get; } = new AcprBarCollection();
        public TextDisplay RefOffset { get; } = new TextDisplay("Ref Offst", "dB") { Visible = false };

        // The bandwidths and sweep time given to the graph are the values its x axis annotation shows.
        public double Rbw { get { return Annotation.XAxis.Rbw.Value; } set { Annotation.XAxis.Rbw.Value = value; RequestRedraw(); } }
        public double Vbw { get { return Annotation.XAxis.Vbw.Value; } set { Annotation.XAxis.Vbw.Value = value; RequestRedraw(); } }
        public double SweepTime { get { return Annotation.XAxis.SweepTime.Value; } set { Annotation.XAxis.SweepTime.Value = value; RequestRedraw(); } }
        public double Attenuation { get; set; }

        public double StartFreq { get { return XStart; } set { XStart = value; RequestRedraw(); } }
        public double StopFreq { get { return XStop; } set { XStop = value; RequestRedraw(); } }

        /// <summary>The x range as {start, stop}.</summary>
        public double[] StartStopFreq {
            get { return new[] { XStart, XStop }; }
            set { XStart = value[0]; XStop = value[1]; RequestRedraw(); }
        }

        public void RefreshDisplay(RefreshType type) { RequestRedraw(); }

        public void RefreshDisplay(Xsa.Presentation.DrawEngineBase.RefreshType type) { RequestRedraw(); }

        public void UpdateConfig() { RequestRedraw(); }

        // A marker is drawn while it is on, where it stands on its trace.
        protected override bool IsMarkerShown(GraphMarker marker) {
            if (marker.Mode == Agilent.SA.Graph.MarkerMode.Off) return false;
            GraphTrace t = marker.TraceData;
            if (t != null && t.Data != null && t.Data.Length > 1)
                marker.X = XStart + (XStop - XStart) * Math.Max(0, Math.Min(t.Data.Length - 1, marker.XIndex)) / (t.Data.Length - 1);
            return true;
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = XStop - XStart, range = YTop - YBottom;
            if (span <= 0 || range <= 0 || r.Width < 1) return;
            Func<double, float> px = x => (float)(r.Left + (x - XStart) / span * r.Width);
            Func<double, float> py = y => (float)(r.Top + (YTop - Math.Max(YBottom, Math.Min(YTop, y))) / range * r.Height);
            if (Bars.Visible) {
                using (Pen p = new Pen(Color.LimeGreen, 2))
                using (Pen limit = new Pen(Color.Red)) {
                    for (int i = 0; i < Bars.Count; i++) {
                        AcprBar bar = Bars[i];
                        if (!bar.Visible || double.IsNaN(bar.Power)) continue;
                        float lo = px(bar.X - bar.ReferenceBw / 2), hi = px(bar.X + bar.ReferenceBw / 2), top = py(bar.Power);
                        e.Graphics.DrawRectangle(p, lo, top, Math.Max(1, hi - lo), Math.Max(1, r.Bottom - top));
                        if (bar.LimitEnable) e.Graphics.DrawLine(limit, lo, py(bar.LimitValue), hi, py(bar.LimitValue));
                    }
                }
            }
            if (!AnnotationOn) return;
            using (Brush b = new SolidBrush(Color.White)) {
                ChpXAxisAnnotation a = Annotation.XAxis;
                float y = r.Bottom + 4 + Font.Height;
                foreach (TextDisplay t in new[] { a.Rbw, a.Vbw, a.SweepTime }) {
                    if (!t.Visible) continue;
                    e.Graphics.DrawString(t.Name + " " + (t.UseExternalFormat ? t.FormatedString : Keysight.SA.Data.UnitFormat.Format(t.Value, t.Unit)), Font, b, r.Left, y);
                    y += Font.Height;
                }
                if (MarkerReadOut.FirstLineText.UseExternalFormat)
                    e.Graphics.DrawString(MarkerReadOut.FirstLineText.FormatedString + " " + MarkerReadOut.SecondLineText.FormatedString, Font, b, r.Right - 220, 2);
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
        public int SelectedTrace { get; set; }
        public Font ValueFont { get; set; }
        public ScaleType XScale { get; set; }
        public ScaleType YScale { get; set; }
    }
}
