// Stand-in for the host graph's marker readout, as every graph has one (the lines that show the selected marker's values).
namespace Agilent.SA.Graph {
    public partial class DisplayBase {
        public MarkerReadOut MarkerReadOut { get; set; } = new MarkerReadOut();

        /// <summary>Raised when the user moves the selected marker on the graph.</summary>
        public event System.EventHandler SelectMarkerXChanged;

        protected void OnSelectMarkerXChanged() {
            SelectMarkerXChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>Raised when the user selects another marker on the graph (SelectedMarker).</summary>
        public event System.EventHandler SelectMarkerNumChanged;

        /// <summary>Raised when the user moves the selected marker along the x axis on the graph.</summary>
        public event System.EventHandler SelectMarkerXChanged;

        protected void OnSelectMarkerXChanged() {
            SelectMarkerXChanged?.Invoke(this, System.EventArgs.Empty);
        }

        protected void OnSelectMarkerNumChanged() {
            SelectMarkerNumChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
