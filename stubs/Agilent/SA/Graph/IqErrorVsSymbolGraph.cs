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

        // Designer-set draw settings, kept as set. The designer code of its result controls gives
        // them in either draw engine's enum types, so each takes any.
        public new dynamic AnnXNumberType { get; set; }
        public new dynamic AnnYNumberType { get; set; }
        public new dynamic BorderStyle { get; set; }
        public new dynamic DrawBarType { get; set; }
        public new dynamic DrawGraphType { get; set; }
        public new dynamic DrawLimit { get; set; }
        public new dynamic DrawPointType { get; set; }
        public new dynamic DrawShapeType { get; set; }
        public new dynamic DrawSymPilotShape { get; set; }
        public new dynamic DrawSymStateShape { get; set; }
        public new dynamic DrawSymType { get; set; }
        public new dynamic GridBorderStyle { get; set; }
        public new dynamic GridXLineType { get; set; }
        public new dynamic GridYLineType { get; set; }
        public new dynamic MkrShape { get; set; }
        public new dynamic SclXCoordinate { get; set; }
        public new dynamic SclXStyle { get; set; }
        public new dynamic SclYCoordinate { get; set; }
        public new dynamic SclYStyle { get; set; }
    }
}
