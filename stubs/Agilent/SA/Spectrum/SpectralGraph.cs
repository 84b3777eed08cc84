// Stand-in for the host's spectral (and zero span) graph of the gate view: the channel power
// graph's drawing, with the gate's start, stop and reference lines over the time axis, and the multi-carrier
// screens' carrier and sub-block attributes over the spectrum while shown.
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Spectrum {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralGraph : ChpGraph {
        public bool DirtyFlag { get; set; }
        /// <summary>The graph's title text item (hidden unless a derived graph shows it).</summary>
        protected SimpleTextDisplay m_title = new SimpleTextDisplay("Title") { Visible = false };

        public GraphLine StartLine { get; } = new GraphLine();
        public GraphLine StopLine { get; } = new GraphLine();
        public GraphLine RefLine { get; } = new GraphLine();
        public GraphLine Ref2Line { get; } = new GraphLine();
        public double ZeroSpanStartTime { get; set; }
        /// <summary>The multi-carrier screens' carrier and sub-block annotations, drawn while Visible.</summary>
        public CarrierInfoCollection CarrierInfos { get; } = new CarrierInfoCollection();
        public SubBlockInfoCollection SubBlockInfoCollection { get; } = new SubBlockInfoCollection();

        public SpectralGraph() {
            TrigLevelLine = new HorizDisplayLine("Trig") { LineColor = Color.Yellow };
            PkThreshLine = new HorizDisplayLine("Threshold") { LineColor = Color.Cyan };
            HDisplayLines.Add(TrigLevelLine);
            HDisplayLines.Add(PkThreshLine);
            // A marker level its handler gives as a number reads in the graph's Y unit.
            MarkerReadOut.SecondLineText.UnitOf = () => YUnit;
        }

        /// <summary>The video trigger level and the peak threshold, drawn across the graph when visible.</summary>
        public HorizDisplayLine TrigLevelLine { get; private set; }
        public HorizDisplayLine PkThreshLine { get; private set; }
        /// <summary>The peak excursion band above the threshold (kept).</summary>
        public PeakExcursionDisplay PeakExcDisplay { get; } = new PeakExcursionDisplay();
        /// <summary>Whether the dBFS scale is shown, and the level of full scale (kept).</summary>
        public bool DbFsVisible { get; set; }
        public double DbFs { get; set; }

        /// <summary>The selected marker (from 1), as the spectrum views give it.</summary>
        public new int SelectedMarker {
            get { return base.SelectedMarker; }
            set { base.SelectedMarker = (short)value; }
        }

        /// <summary>A marker refresh redraws once the calls queued before it (the markers' values) have run; other refreshes
        /// repaint at once.</summary>
        public new void Refresh(Xsa.Presentation.DrawEngineBase.RefreshType type) {
            if (type == Xsa.Presentation.DrawEngineBase.RefreshType.Markers)
                RequestRedraw();
            else
                base.Refresh(type);
        }

        /// <summary>The first trace, the one the gate view updates.</summary>
        public GraphTrace SelectedTraceData { get { return Traces[0]; } }

        /// <summary>The selected marker (SelectedMarker counts from 1), or a new one while the graph holds none.</summary>
        public GraphMarker SelectedMarkerData {
            get {
                int i = SelectedMarker - 1;
                return i >= 0 && i < Markers.Count ? Markers[i] : new GraphMarker();
            }
        }

        public double[] StartStopFreq {
            get { return new[] { StartFreq, StopFreq }; }
            set { _zeroSpan = value[0] == value[1]; SetStartStopFreq(value); ZeroSpanAxis(); }
        }

        private bool _zeroSpan;

        public new double SweepTime { get { return base.SweepTime; } set { base.SweepTime = value; ZeroSpanAxis(); } }

        // A zero span (start and stop the same frequency) is drawn against time: from 0 to the sweep time, in seconds.
        private void ZeroSpanAxis() {
            XUnit = _zeroSpan ? "s" : "Hz";
            if (!_zeroSpan) return;
            XStart = 0;
            XStop = SweepTime > 0 ? SweepTime : 1;
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            DrawBandAnnotations(e.Graphics, r);
            if (SweepTime <= 0 || r.Width < 1) return;
            using (Pen p = new Pen(Color.LimeGreen)) {
                foreach (GraphLine l in new[] { StartLine, StopLine, RefLine, Ref2Line }) {
                    if (!l.Visible) continue;
                    float x = (float)(r.Left + (l.Value - ZeroSpanStartTime) / SweepTime * r.Width);
                    e.Graphics.DrawLine(p, x, r.Top, x, r.Bottom);
                }
            }
        }

        /// <summary>While shown, each carrier's band and attribute texts (number, radio format, parameter set) near the top of
        /// the plot, and each sub-block's band and name under them.</summary>
        private void DrawBandAnnotations(Graphics g, Rectangle r) {
            double span = XStop - XStart;
            if (span <= 0 || r.Width < 1) return;
            _placed.Clear();
            float top = r.Top + 4;
            if (CarrierInfos.Visible)
                foreach (CarrierInfoAnnotation c in CarrierInfos)
                    DrawBand(g, r, c.Center, c.CarrierBW, top, Color.White, c.CarrierNumAnnnot, c.CarrierNameAnnot, c.ParamSetAnnot);
            top += 4 * Font.Height;
            if (SubBlockInfoCollection.Visible)
                foreach (SubBlockAnnotation b in SubBlockInfoCollection)
                    DrawBand(g, r, b.SubBlockCenterFreq, b.SubBlockBW, top, Color.Orange, b.SubBlockNameAnnot);
        }

        private void DrawBand(Graphics g, Rectangle r, double center, double bw, float y, Color color, params string[] texts) {
            double span = XStop - XStart;
            // A band of no width (a sub-block without carriers) or wholly outside the X range is not drawn.
            if (bw <= 0 || center + bw / 2 < XStart || center - bw / 2 > XStop) return;
            g.SetClip(r);
            float lo = (float)(r.Left + (center - bw / 2 - XStart) / span * r.Width), hi = (float)(r.Left + (center + bw / 2 - XStart) / span * r.Width);
            string text = string.Join("\n", System.Array.FindAll(texts, t => !string.IsNullOrEmpty(t))).Replace("\n\n", "\n").Trim();
            using (Pen p = new Pen(color))
            using (Brush b = new SolidBrush(color)) {
                g.DrawLine(p, lo, y, hi, y);
                g.DrawLine(p, lo, y, lo, y + 4);
                g.DrawLine(p, hi, y, hi, y + 4);
                // The text centred over its band, kept within the plot, and moved right (then a line down) past the texts
                // already drawn that it would cover.
                SizeF size = g.MeasureString(text, Font);
                RectangleF box = new RectangleF(System.Math.Max(r.Left, System.Math.Min(r.Right - size.Width, (lo + hi - size.Width) / 2)), y + 2, size.Width, size.Height);
                for (RectangleF hit = Covered(box); hit != RectangleF.Empty; hit = Covered(box)) {
                    box.X = hit.Right + 4;
                    if (box.Right > r.Right) { box.X = System.Math.Max(r.Left, System.Math.Min(r.Right - size.Width, (lo + hi - size.Width) / 2)); box.Y = hit.Bottom; }
                }
                _placed.Add(box);
                g.DrawString(text, Font, b, box.X, box.Y);
            }
            g.ResetClip();
        }

        private readonly System.Collections.Generic.List<RectangleF> _placed = new System.Collections.Generic.List<RectangleF>();

        private RectangleF Covered(RectangleF box) {
            foreach (RectangleF placed in _placed)
                if (placed.IntersectsWith(box)) return placed;
            return RectangleF.Empty;
        }
    }
}
