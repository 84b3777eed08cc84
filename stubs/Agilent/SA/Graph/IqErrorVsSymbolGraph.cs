// Stand-in for the host's IqErrorVsSymbolGraph: a trace graph of an error (EVM, magnitude, phase, MER, ...) against symbol, with the draw engine's designer settings kept.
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

        // No capture settings under an error graph.
        protected override string Annotation() {
            return string.Empty;
        }

        public DrawOrder CDraw { get; } = new DrawOrder();
        public SymbolData CData { get; } = new SymbolData();
        public System.Windows.Forms.Label XAxisTitle { get; } = new System.Windows.Forms.Label();
    }
}
