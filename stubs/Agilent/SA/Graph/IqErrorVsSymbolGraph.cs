// Stand-in for the host's IqErrorVsSymbolGraph: a trace graph of an error (EVM, magnitude, phase, MER, ...) against symbol, with the draw engine's designer settings kept; its symbol dots drawn where the screen asks for lines and symbols.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorVsSymbolGraph : IQWaveformOrgGraph {
        public IqErrorVsSymbolGraph() {
            XUnit = YUnit = ""; // an error against symbols or carriers: no unit
            ((DisplayBase)this).MarkerReadOut = MarkerReadOut;
            // The twelve markers are one set, whether a screen reaches them through this graph or through its display.
            for (int i = 0; i < 12; i++)
                Markers[i].Mode = MarkerMode.Off;
        }

        // The error as its scale is set: times YScaleFactor (a ratio shown in %), or in dB on the log scale.
        protected override double TraceY(double v) {
            v *= CScale.YScaleFactor;
            return Equals(CScale.YCoordinate, DrawEngine.YCoordType.DBm) ? 20 * System.Math.Log10(System.Math.Max(1e-12, System.Math.Abs(v))) : v;
        }

        // A trace of several segments (each SegCount points long: a subcarrier's symbols, a symbol's subcarriers) has each
        // segment's points at their x from the trace's start, one step apart, over the others.
        protected override float TracePointX(GraphTrace trace, int i, int n, System.Drawing.Rectangle r) {
            int seg = CData[Traces.IndexOf(trace)].SegCount;
            return seg > 0 && seg < n && n % seg == 0 && trace.StepX > 0 ? XToPixel(trace.StartX + i % seg * trace.StepX, r) : base.TracePointX(trace, i, n, r);
        }

        protected override bool IsPointsTrace(int t) {
            return CDraw.IsPoints(t);
        }

        // No capture settings under an error graph.
        protected override string Annotation() {
            return string.Empty;
        }

        /// <summary>Lines and symbols: each shown trace's symbol points (every PointsPerSymbol-th point) dotted in the symbol colour.</summary>
        protected override void OnDrawAfterData(DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (!Equals(CDraw.SymType, DrawEngine.SymbolDrawType.LineAndSymbols)) return;
            System.Drawing.Rectangle r = Graticule.DrawArea;
            CoordMap map = Coordinate;
            e.Graphics.SetClip(r);
            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(CDraw.SymColor))
                for (int t = 0; t < Traces.Count; t++) {
                    double[] d = Traces[t].Data;
                    if (d == null || d.Length < 2 || !IsTraceShown(t)) continue;
                    for (int i = 0; i < d.Length; i += System.Math.Max(1, (int)CData.PointsPerSymbol))
                        e.Graphics.FillRectangle(b, TracePointX(Traces[t], i, d.Length, r) - 1.5f, map.YTransformFloat(TraceY(d[i])) - 1.5f, 3, 3);
                }
            e.Graphics.ResetClip();
        }

        public DrawOrder CDraw { get; } = new DrawOrder();
        public SymbolData CData { get; } = new SymbolData();
        public System.Windows.Forms.Label XAxisTitle { get; } = new System.Windows.Forms.Label();
    }
}
