// Stand-in for the host graph's marker readout, as every graph has one (the lines that show the selected marker's values).
namespace Agilent.SA.Graph {
    public partial class DisplayBase {
        public MarkerReadOut MarkerReadOut { get; set; } = new MarkerReadOut();

        /// <summary>Lets a graph write its marker readout's text before the marks are drawn; called at each paint. A readout
        /// whose lines are the graph's marker result display (Agilent.SA.Spectrum.ResultDisplay) is drawn here, at the top
        /// right, while the selected marker is on.</summary>
        protected virtual void UpdateMarkerText(System.Drawing.Graphics g) {
            GraphMarker selected = SelectedMarkerData;
            if (MarkerReadOut.Visible && Agilent.SA.Spectrum.ResultDisplay.IsResultLine(MarkerReadOut.FirstLineText)
                && selected.Mode != MarkerMode.Off && IsMarkerShown(selected))
                MarkerReadOut.UpdateMarkerText(g, AnnotationOn, ClientSize.Width - 4, false);
        }



        /// <summary>Raised when the user selects another marker on the graph (SelectedMarker).</summary>
        public event System.EventHandler SelectMarkerNumChanged;



        protected void OnSelectMarkerNumChanged() {
            SelectMarkerNumChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
