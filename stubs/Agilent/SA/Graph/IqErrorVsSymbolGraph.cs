// Stand-in for the host's IqErrorVsSymbolGraph: a trace graph of an error (EVM, magnitude, phase, MER, ...) against symbol, with the draw engine's designer settings kept.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorVsSymbolGraph : IQWaveformOrgGraph {
        public IqErrorVsSymbolGraph() {
            ((DisplayBase)this).MarkerReadOut = MarkerReadOut;
            for (int i = 0; i < 12; i++)
                ((DisplayBase)this).Markers.Add(new BasicMarker { Label = (i + 1).ToString(), Mode = MarkerMode.Off });
        }

        public DrawOrder CDraw { get; } = new DrawOrder();
        public SymbolData CData { get; } = new SymbolData();
        public System.Windows.Forms.Label XAxisTitle { get; } = new System.Windows.Forms.Label();

        private Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter _engine;

        /// <summary>
        /// The graph's draw engine, as a designer that casts the graph to it sees it: the drawing settings it is given are
        /// kept there, and its place (dock, location, size) is the graph's own.
        /// </summary>
        public static explicit operator Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter(IqErrorVsSymbolGraph graph) {
            if (graph._engine == null) {
                Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter engine = new Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter(1);
                engine.DockChanged += (s, e) => graph.Dock = engine.Dock;
                engine.LocationChanged += (s, e) => graph.Location = engine.Location;
                engine.SizeChanged += (s, e) => graph.Size = engine.Size;
                graph._engine = engine;
            }
            return graph._engine;
        }
    }
}
