// Stand-in for the host's code domain (OVSF) bar graph: a draw engine graph whose bar trace holds one value a
// code; InitializeGraph sets it up as a plain code domain graph or as the I or Q phase graph. The bars are
// drawn from the bottom of the scale up to each value, in the bar trace's colour.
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

        /// <summary>A trace of bars: setting the values draws them anew.</summary>
        public class BarTrace : BarGraphTrace {
        }
    }
}
