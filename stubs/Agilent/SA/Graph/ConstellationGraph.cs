// Stand-in for the host's constellation graph: each complex trace's I/Q points, Q against I on a square
// scale of YBottom..YTop, joined by vector lines, drawn as symbol dots, or both; a marker at its I and Q, or, given only
// its point (XIndex), on that point of its trace; the readout its marker handler writes at the top right of the grid.
using System.Drawing;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ConstellationGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public ConstellationGraph() : base(2) {
            Name = "ConstellationGraph";
            XUnit = YUnit = ""; // Q against I: no unit
            // The marker handlers take each of the 12 markers as a basic marker and write the readout the graph draws.
            ((DisplayBase)this).MarkerReadOut = MarkerReadOut;
            Markers.Clear();
            for (int i = 0; i < 12; i++)
                Markers.Add(new BasicMarker { Label = (i + 1).ToString(), Mode = MarkerMode.Off });
        }

        /// <summary>The symbol colours by their index in the bright colour tables (the segment colours).</summary>
        public enum SegColors : short {
            Yellow = 0,
            Blue = 5,
        }

        /// <summary>How the trace points group into symbols.</summary>
        public class ConstellationData {
            public short PointsPerSymbol { get; set; } = 1;
            public short XPointsPerSymbol { get; set; } = 1;
            /// <summary>The reference (ideal) symbol states, I/Q pairs, and each symbol's colour index.</summary>
            public float[] SymStates { get; set; } = new float[0];
            public short[] Segs { get; set; } = new short[0];
            private readonly System.Collections.Generic.List<SymbolSegment> _traces = new System.Collections.Generic.List<SymbolSegment>();

            public SymbolSegment this[int trace] {
                get {
                    while (_traces.Count <= trace) _traces.Add(new SymbolSegment());
                    return _traces[trace];
                }
            }
        }

        public ConstellationData CData { get; } = new ConstellationData();
        /// <summary>The graph's title line.</summary>
        public SimpleTextDisplay GraphTitleText { get; set; } = new SimpleTextDisplay("");
        /// <summary>The I and Q axis lines through the origin, shown or hidden (kept).</summary>
        /// <summary>The text at the lower left of the graph (kept; shown while Visible).</summary>
        public SimpleTextDisplay LeftBottomInfo { get; } = new SimpleTextDisplay("") { Visible = false };
        public SimpleTextDisplay IAxis { get; } = new SimpleTextDisplay("I") { Visible = false };
        public SimpleTextDisplay QAxis { get; } = new SimpleTextDisplay("Q") { Visible = false };
        /// <summary>How far below the top the graph starts, under its title (kept).</summary>
        public int TitleOffset { get; set; }
        public bool IsLineOn { get; set; } = true;
        public bool IsSymbolOn { get; set; } = true;

        public void Refresh(Agilent.SA.Graph.DrawEngine.RefreshType type) { RequestRedraw(); }

        // The traces are I/Q pairs, drawn below rather than as y against index.
        protected override bool IsTraceShown(int index) {
            return false;
        }

        // The markers sit at their I (X) and Q (Y) on the points' scale, drawn below, not along the X range.
        protected override bool IsMarkerShown(GraphMarker marker) {
            return false;
        }

        // I runs over the same square scale as Q: the x axis texts read its ends.
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {
            LowerLeftText = FormatX(YBottom);
            LowerRightText = FormatX(YTop);
            base.OnPaint(e);
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            double span = YTop - YBottom;
            if (r.Width < 1 || r.Height < 1 || span <= 0)
                return;
            int pps = System.Math.Max(1, (int)CData.PointsPerSymbol);
            for (int t = 0; t < NumTraces; t++) {
                GraphTrace trace = Traces[t];
                if (trace == null || !trace.On || trace.XData == null || trace.Data == null)
                    continue;
                int n = System.Math.Min(trace.NumValidPoints, System.Math.Min(trace.XData.Length, trace.Data.Length));
                if (n < 1)
                    continue;
                PointF[] pts = new PointF[n];
                for (int k = 0; k < n; k++)
                    pts[k] = new PointF(r.Left + (float)((trace.XData[k] - YBottom) / span * r.Width),
                                        r.Bottom - (float)((trace.Data[k] - YBottom) / span * r.Height));
                using (Pen pen = new Pen(trace.CurrentColor))
                using (Brush dot = new SolidBrush(CDraw.SymColor.IsEmpty ? trace.CurrentColor : CDraw.SymColor)) {
                    if (IsLineOn && n > 1)
                        e.Graphics.DrawLines(pen, pts);
                    if (IsSymbolOn)
                        for (int k = 0; k < n; k += pps)
                            e.Graphics.FillEllipse(dot, pts[k].X - 2, pts[k].Y - 2, 4, 4);
                }
            }
            using (Brush b = new SolidBrush(Color.White))
                foreach (GraphMarker m in Markers) {
                    if (m.Mode == MarkerMode.Off)
                        continue;
                    double mx = m.X, my = m.Y;
                    // A marker given only its point (XIndex) stands on that point of its trace.
                    GraphTrace on = m.TraceData;
                    if (mx == 0 && my == 0 && on != null && on.XData != null && on.Data != null && m.XIndex > 0 && m.XIndex < System.Math.Min(on.XData.Length, on.Data.Length)) {
                        mx = on.XData[m.XIndex];
                        my = on.Data[m.XIndex];
                    }
                    // A marker given no point (a reference its handler turns on but never places) is not drawn at the centre.
                    if (mx == 0 && my == 0)
                        continue;
                    float x = r.Left + (float)((mx - YBottom) / span * r.Width), y = r.Bottom - (float)((my - YBottom) / span * r.Height);
                    e.Graphics.FillPolygon(b, new[] { new PointF(x, y), new PointF(x - 4, y - 8), new PointF(x + 4, y - 8) });
                    e.Graphics.DrawString(m.Label ?? string.Empty, Font, b, x + 4, y - 20);
                }
        }

        // The readout lines its marker handler wrote (Mkr, X, Y), right-aligned at the top of the grid while a marker is on.
        protected override void UpdateMarkerText(Graphics g) {
            bool on = false;
            foreach (GraphMarker m in Markers)
                on |= m.Mode != MarkerMode.Off;
            Rectangle r = Graticule.DrawArea;
            if (!on || !AnnotationOn)
                return;
            float y = r.Top + 2;
            using (Brush b = new SolidBrush(Color.White))
                foreach (TextDisplay line in new[] { MarkerReadOut.FirstLineText, MarkerReadOut.SecondLineText, MarkerReadOut.ThirdLineText }) {
                    if (!line.UseExternalFormat || string.IsNullOrEmpty(line.FormatedString))
                        continue;
                    g.DrawString(line.FormatedString, Font, b, r.Right - 4 - g.MeasureString(line.FormatedString, Font).Width, y);
                    y += Font.Height;
                }
        }

        /// <summary>The text under the graph.</summary>
        public TextDisplay TextUnderGraph { get; } = new TextDisplay("", "") { Visible = false };
    }
}
