// Stand-in for the host's spot frequency graph: a graph of three traces (readings, their average,
// one spare) drawn by the display base, with the graph title written at its top.
namespace Agilent.SA.Graph.SpotFrequencyGraph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpotFrequencyGraph : DisplayBase {
        public SpotFrequencyGraph() : base(3) {
            YUnit = "dBc/Hz";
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

        // Designer-set counts and selections, kept as set (given as short or uint).
        public new dynamic MkrsCount { get; set; }
        public new dynamic SelectedMarker { get; set; }
        public new dynamic SelectedTrace { get; set; }
    }
}
