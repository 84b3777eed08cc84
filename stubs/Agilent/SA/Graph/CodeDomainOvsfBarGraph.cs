// Stand-in for the host's code domain (OVSF) bar graph: a draw engine graph whose bar trace holds one value a
// code; InitializeGraph sets it up as a plain code domain graph or as the I or Q phase graph. The bars are
// drawn from the bottom of the scale up to each value, in the bar trace's colour, and each marker that is on stands on its bar.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CodeDomainOvsfBarGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        public enum BarType {
            NORMAL,
            LIGHT,
            SYM_POINT,
        }

        public enum IqPhaseGraphType {
            OneGraph,
            IPhase,
            QPhase,
            Single = OneGraph,
            OneBarOnly = OneGraph,
            Scalar = OneGraph,
            Trace = OneGraph,
            CodeDomainOnly = OneGraph,
            NormalPhaseType = OneGraph,
            Accumulate = OneGraph,
            IqPhase_NotUsed = OneGraph,
            Phase = IPhase,
            IGraph = IPhase,
            IPAHSE = IPhase,
            IPhaseGraph = IPhase,
            Inphase = IPhase,
            QGraph = QPhase,
            QPHASE = QPhase,
            QPhaseGraph = QPhase,
            Quadrature = QPhase,
            QuadriPhaseType = QPhase,
            Phase1Phase2 = OneGraph,
        }

        /// <summary>The slot number, scrambling code (primary and offset) and centre code annotations.</summary>
        public TextDisplay SlotNumberText { get; } = new TextDisplay("Slot ", "");
        public TextDisplay ScrambleCode { get; } = new TextDisplay("Scramble Code ", "");
        public TextDisplay ScrambleCodePri { get; } = new TextDisplay("Pri Scramble Code ", "");
        public TextDisplay ScrambleCodeOfs { get; } = new TextDisplay("Scramble Code Offset ", "");
        public TextDisplay XCenterText { get; } = new TextDisplay("Center ", "");

        public CodeDomainOvsfBarGraph() : base(2) {
            Name = "CodeDomainOvsfBarGraph";
            XUnit = YUnit = ""; // codes against relative power: no unit
            ((DisplayBase)this).MarkerReadOut = MarkerReadOut; // one readout, whichever type its handler writes it through
        }

        /// <summary>The trace of the bars, one value a code.</summary>
        public BarTrace BarGraphTrace { get; } = new BarTrace();

        /// <summary>The phase this graph shows: both, or the I or Q branch alone.</summary>
        public IqPhaseGraphType GraphType { get; private set; }

        public void InitializeGraph() {
            InitializeGraph(IqPhaseGraphType.OneGraph);
        }

        public void InitializeGraph(IqPhaseGraphType type) {
            GraphType = type;
            CData.Count = 1;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (CData.Count > 0 && CData[0].DataAsSet != null) {
                DrawDataSet(e.Graphics, CData[0]);
                DrawMarkers(e.Graphics, CData[0]);
                return;
            }
            double[] bars = BarGraphTrace.BarValues;
            if (bars == null || bars.Length == 0 || !BarGraphTrace.Visible)
                return;
            double top = CScale.YMax, bottom = CScale.YMin;
            if (top <= bottom) return;
            float w = (float)ClientSize.Width / bars.Length;
            using (Brush b = new SolidBrush(BarGraphTrace.NormalColor)) {
                for (int i = 0; i < bars.Length; i++) {
                    double v = System.Math.Max(bottom, System.Math.Min(top, bars[i]));
                    float h = (float)((v - bottom) / (top - bottom) * ClientSize.Height);
                    e.Graphics.FillRectangle(b, i * w, ClientSize.Height - h, System.Math.Max(1f, w - 1), h);
                }
            }
        }

        /// <summary>
        /// Draws the first data set as bars in the plot area: bar i stands at XFirst + i * XDelta (one XDelta wide) across
        /// XStart..XStop and stands on zero (within CScale.YMin..YMax) up or down to its value, in the draw colour of its
        /// BarToColors index; values below YMin (the invalid -999) draw nothing.
        /// </summary>
        private void DrawDataSet(Graphics g, Agilent.SA.Graph.CData.CDataSet set) {
            double[] values = set.DataAsSet;
            double top = CScale.YMax, bottom = CScale.YMin, span = XStop - XStart;
            Rectangle r = Graticule.DrawArea;
            if (top <= bottom || span == 0 || r.Width < 1) return;
            float w = (float)(set.XDelta / span * r.Width);
            int[] colors = CData.BarToColors;
            // Bars stand on zero (a graph whose scale lies below zero hangs them from its top).
            double zero = System.Math.Max(bottom, System.Math.Min(top, 0));
            float y0 = (float)(r.Bottom - (zero - bottom) / (top - bottom) * r.Height);
            for (int i = 0; i < values.Length; i++) {
                if (values[i] < bottom || values[i] == zero) continue;
                double v = System.Math.Min(top, values[i]);
                float yv = (float)(r.Bottom - (v - bottom) / (top - bottom) * r.Height);
                float x = (float)(r.Left + (set.XFirst + i * set.XDelta - XStart) / span * r.Width);
                if (x + w < r.Left || x > r.Right) continue;
                Color c = colors != null && i < colors.Length && colors[i] >= 0 && colors[i] < CDraw.Color.Length && CDraw.Color[colors[i]].A != 0
                    ? CDraw.Color[colors[i]] : BarGraphTrace.NormalColor;
                using (Brush b = new SolidBrush(c))
                    g.FillRectangle(b, x, System.Math.Min(y0, yv), System.Math.Max(1f, w - 1), System.Math.Abs(y0 - yv));
            }
        }

        // Over a data set, the markers stand on their bars (drawn in the bars' scale below), not at their Y.
        protected override bool IsMarkerShown(GraphMarker marker) {
            return (CData.Count == 0 || CData[0].DataAsSet == null) && base.IsMarkerShown(marker);
        }

        /// <summary>
        /// Draws each marker that is on at the end of the bar under its X, its number beside it (turned to stay inside the
        /// plot where the bar reaches its top), then the readout the marker handler wrote, at the graph's top right.
        /// </summary>
        private void DrawMarkers(Graphics g, Agilent.SA.Graph.CData.CDataSet set) {
            double[] values = set.DataAsSet;
            double top = CScale.YMax, bottom = CScale.YMin, span = XStop - XStart;
            Rectangle r = Graticule.DrawArea;
            if (top <= bottom || span == 0 || set.XDelta == 0) return;
            bool shown = false;
            using (Brush b = new SolidBrush(Color.White)) {
                foreach (GraphMarker m in Markers) {
                    int i = (int)System.Math.Floor((m.X - set.XFirst) / set.XDelta);
                    if (!base.IsMarkerShown(m) || i < 0 || i >= values.Length || values[i] < bottom) continue;
                    double v = System.Math.Min(top, values[i]);
                    float x = (float)(r.Left + (m.X - XStart) / span * r.Width), y = (float)(r.Bottom - (v - bottom) / (top - bottom) * r.Height);
                    // Above the bar's end, or under it for a bar hanging down or one that leaves no room above.
                    float dir = v < 0 || y - 20 < r.Top ? -1 : 1;
                    g.FillPolygon(b, new[] { new PointF(x, y), new PointF(x - 4, y - 8 * dir), new PointF(x + 4, y - 8 * dir) });
                    g.DrawString(m.Label ?? string.Empty, Font, b, x + 4, dir > 0 ? y - 20 : y + 8);
                    shown = true;
                }
                MarkerReadOut readout = ((DisplayBase)this).MarkerReadOut;
                if (shown && readout != null && readout.Visible)
                    readout.UpdateMarkerText(g, AnnotationOn, r.Right, true, false, b, b);
            }
        }

        /// <summary>A trace of bars: setting the values draws them anew.</summary>
        public class BarTrace : BarGraphTrace {
        }
    }
}
