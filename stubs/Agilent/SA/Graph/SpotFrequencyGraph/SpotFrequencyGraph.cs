// Stand-in for the host's spot frequency graph: a graph of three traces (readings, their average,
// one spare) drawn by the display base, with the graph title written at its top.
namespace Agilent.SA.Graph.SpotFrequencyGraph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpotFrequencyGraph : DisplayBase {
        public SpotFrequencyGraph() : base(3) {
        }

        /// <summary>The title drawn at the top of the graph.</summary>
        public string GraphTitle {
            get { return Title; }
            set { Title = value; TitleVisible = !string.IsNullOrEmpty(value); RefreshDisplay(); }
        }

        // Designer-set marker settings, kept as set.
        public bool MkrsIsAnnotVisible { get; set; }
        public bool MkrsIsKeyEnable { get; set; }
        public bool MkrsIsMouseEnable { get; set; }
        public float MkrsLineWidth { get; set; }

        // Designer-set draw settings, kept as set. The designer code of its result controls gives
        // them in either draw engine's enum types (and counts as short or uint), so each takes any.
        public new dynamic AnnXNumberType { get; set; }
        public new dynamic AnnYNumberType { get; set; }
        public new dynamic BorderStyle { get; set; }
        public new dynamic GridBorderStyle { get; set; }
        public new dynamic DrawBarType { get; set; }
        public new dynamic DrawGraphType { get; set; }
        public new dynamic DrawLimit { get; set; }
        public new dynamic DrawPointType { get; set; }
        public new dynamic DrawShapeType { get; set; }
        public new dynamic DrawSymPilotShape { get; set; }
        public new dynamic DrawSymStateShape { get; set; }
        public new dynamic DrawSymType { get; set; }
        public new dynamic GridXLineType { get; set; }
        public new dynamic GridYLineType { get; set; }
        public new dynamic MkrShape { get; set; }
        public new dynamic SclXCoordinate { get; set; }
        public new dynamic SclXStyle { get; set; }
        public new dynamic SclYCoordinate { get; set; }
        public new dynamic SclYStyle { get; set; }
        public new dynamic MkrsCount { get; set; }
        public new dynamic SelectedMarker { get; set; }
        public new dynamic SelectedTrace { get; set; }
    }
}
