// Stand-in for the host's PvTRFEnvelopeGraph: the RF envelope graph of power vs time: the burst's traces, limit masks and markers across the set time span; draws as the draw engine graph does, each point at its time, with the selected marker's readout.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PvTRFEnvelopeGraph : Xsa.Presentation.DrawEngineBase.DrawEngineGraph {
        public PvTRFEnvelopeGraph() : base(5) {
            XUnit = "s";
            PointsAtX = true;
        }

        // The selected marker's readout as the screen writes it (ΔMkr for a delta marker, its time, then its level with the unit the screen gives),
        // at the top right of the grid while that marker is on.
        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            int k = SelectedMarker - 1;
            if (!AnnotationOn || k < 0 || k >= Markers.Count || Markers[k].Mode == MarkerMode.Off || double.IsNaN(MarkerReadOut.FirstLineText.Value)) return;
            TextDisplay y = MarkerReadOut.SecondLineText;
            bool delta = Markers[k].Mode == MarkerMode.Delta || Markers[k].Mode == MarkerMode.DeltaMarker;
            string readout = (delta ? "\u0394Mkr" : "Mkr") + (k + 1) + " " + Keysight.SA.Data.UnitFormat.Format(MarkerReadOut.FirstLineText.Value, "s") + "  "
                + (!string.IsNullOrEmpty(y.FormatedString) ? y.FormatedString : y.Text);
            System.Drawing.Rectangle r = Graticule.DrawArea;
            using (System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White))
                e.Graphics.DrawString(readout, Font, brush, r.Right - e.Graphics.MeasureString(readout, Font).Width - 4, r.Top + 2);
        }
    }
}
