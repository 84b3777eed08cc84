// Stand-in for the host's log plot graph: the graph control with three traces (drawn on an axis that
// runs from the start to the stop offset), twelve markers and the carrier power annotation.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class LogPlotGraph : DisplayBase {
        public LogPlotGraph() : base(3) {
            YUnit = "dBc/Hz";
            for (int i = 0; i < 12; i++)
                Markers.Add(new BasicMarker { Label = (i + 1).ToString() });
            CarrierPower = new TextDisplay("Carrier Power", "dBm");
        }

        /// <summary>The carrier power shown at the top of the graph.</summary>
        public TextDisplay CarrierPower { get; private set; }

        protected override bool IsMarkerShown(GraphMarker marker) {
            return marker.Mode != MarkerMode.NoMarker && marker.Mode != MarkerMode.Off;
        }

        protected override void OnDrawAfterData(DrawEngine.DrawTraceEventArgs e) {
            using (System.Drawing.Brush b = new System.Drawing.SolidBrush(Themes.TextColor)) {
                e.Graphics.DrawString(CarrierPower.Name + " " + CarrierPower.FormatValue() + " " + CarrierPower.Unit, Font, b, Width / 2, 2);
                if (MarkerReadOut.FirstLineText != null)
                    e.Graphics.DrawString(MarkerReadOut.FirstLineText.FormatedString + "  " + MarkerReadOut.SecondLineText.FormatedString, Font, b, Width / 2, 2 + Font.Height);
            }
        }
    }
}
