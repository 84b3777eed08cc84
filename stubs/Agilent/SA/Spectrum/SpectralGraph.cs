// Stand-in for the host's spectral (and zero span) graph of the gate view: the channel power
// graph's drawing, with the gate's start, stop and reference lines over the time axis.
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.ChannelPower;
using Agilent.SA.Graph.DrawEngine;

namespace Agilent.SA.Spectrum {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralGraph : ChpGraph {
        public bool DirtyFlag { get; set; }

        public GraphLine StartLine { get; } = new GraphLine();
        public GraphLine StopLine { get; } = new GraphLine();
        public GraphLine RefLine { get; } = new GraphLine();
        public GraphLine Ref2Line { get; } = new GraphLine();
        public double ZeroSpanStartTime { get; set; }
        /// <summary>The multi-carrier screens' carrier and sub-block annotations (kept).</summary>
        public CarrierInfoCollection CarrierInfos { get; } = new CarrierInfoCollection();
        public SubBlockInfoCollection SubBlockInfoCollection { get; } = new SubBlockInfoCollection();

        public SpectralGraph() {
            TrigLevelLine = new HorizDisplayLine("Trig") { LineColor = Color.Yellow };
            PkThreshLine = new HorizDisplayLine("Threshold") { LineColor = Color.Cyan };
            HDisplayLines.Add(TrigLevelLine);
            HDisplayLines.Add(PkThreshLine);
        }

        /// <summary>The video trigger level and the peak threshold, drawn across the graph when visible.</summary>
        public HorizDisplayLine TrigLevelLine { get; private set; }
        public HorizDisplayLine PkThreshLine { get; private set; }
        /// <summary>The peak excursion band above the threshold (kept).</summary>
        public PeakExcursionDisplay PeakExcDisplay { get; } = new PeakExcursionDisplay();
        /// <summary>Whether the dBFS scale is shown, and the level of full scale (kept).</summary>
        public bool DbFsVisible { get; set; }
        public double DbFs { get; set; }

        /// <summary>The selected marker (from 1), as the spectrum views give it.</summary>
        public new int SelectedMarker {
            get { return base.SelectedMarker; }
            set { base.SelectedMarker = (short)value; }
        }

        // The designer settings may come as the draw engine's or the presentation draw engine's values: each is
        // kept as the draw engine's value of the same name.
        public new object AnnXNumberType { get { return base.AnnXNumberType; } set { base.AnnXNumberType = As(value, base.AnnXNumberType); } }
        public new object AnnYNumberType { get { return base.AnnYNumberType; } set { base.AnnYNumberType = As(value, base.AnnYNumberType); } }
        public new object BorderStyle { get { return base.BorderStyle; } set { base.BorderStyle = As(value, base.BorderStyle); } }
        public new object DrawBarType { get { return base.DrawBarType; } set { base.DrawBarType = As(value, base.DrawBarType); } }
        public new object DrawGraphType { get { return base.DrawGraphType; } set { base.DrawGraphType = As(value, base.DrawGraphType); } }
        public new object DrawLimit { get { return base.DrawLimit; } set { base.DrawLimit = As(value, base.DrawLimit); } }
        public new object DrawPointType { get { return base.DrawPointType; } set { base.DrawPointType = As(value, base.DrawPointType); } }
        public new object DrawShapeType { get { return base.DrawShapeType; } set { base.DrawShapeType = As(value, base.DrawShapeType); } }
        public new object DrawSymPilotShape { get { return base.DrawSymPilotShape; } set { base.DrawSymPilotShape = As(value, base.DrawSymPilotShape); } }
        public new object DrawSymStateShape { get { return base.DrawSymStateShape; } set { base.DrawSymStateShape = As(value, base.DrawSymStateShape); } }
        public new object DrawSymType { get { return base.DrawSymType; } set { base.DrawSymType = As(value, base.DrawSymType); } }
        public new object GridBorderStyle { get { return base.GridBorderStyle; } set { base.GridBorderStyle = As(value, base.GridBorderStyle); } }
        public new object GridXLineType { get { return base.GridXLineType; } set { base.GridXLineType = As(value, base.GridXLineType); } }
        public new object GridYLineType { get { return base.GridYLineType; } set { base.GridYLineType = As(value, base.GridYLineType); } }
        public new object MkrShape { get { return base.MkrShape; } set { base.MkrShape = As(value, base.MkrShape); } }
        public new object SclXCoordinate { get { return base.SclXCoordinate; } set { base.SclXCoordinate = As(value, base.SclXCoordinate); } }
        public new object SclXStyle { get { return base.SclXStyle; } set { base.SclXStyle = As(value, base.SclXStyle); } }
        public new object SclYCoordinate { get { return base.SclYCoordinate; } set { base.SclYCoordinate = As(value, base.SclYCoordinate); } }
        public new object SclYStyle { get { return base.SclYStyle; } set { base.SclYStyle = As(value, base.SclYStyle); } }

        private static T As<T>(object value, T current) where T : struct {
            if (value is T) return (T)value;
            T parsed;
            return value != null && System.Enum.TryParse(value.ToString(), true, out parsed) ? parsed : current;
        }

        /// <summary>The first trace, the one the gate view updates.</summary>
        public GraphTrace SelectedTraceData { get { return Traces[0]; } }

        /// <summary>The selected marker (SelectedMarker counts from 1), or a new one while the graph holds none.</summary>
        public GraphMarker SelectedMarkerData {
            get {
                int i = (int)SelectedMarker - 1;
                return i >= 0 && i < Markers.Count ? Markers[i] : new GraphMarker();
            }
        }

        public double[] StartStopFreq {
            get { return new[] { StartFreq, StopFreq }; }
            set { SetStartStopFreq(value); }
        }

        protected override void OnDrawAfterData(DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            Rectangle r = Graticule.DrawArea;
            if (SweepTime <= 0 || r.Width < 1) return;
            using (Pen p = new Pen(Color.LimeGreen)) {
                foreach (GraphLine l in new[] { StartLine, StopLine, RefLine, Ref2Line }) {
                    if (!l.Visible) continue;
                    float x = (float)(r.Left + (l.Value - ZeroSpanStartTime) / SweepTime * r.Width);
                    e.Graphics.DrawLine(p, x, r.Top, x, r.Bottom);
                }
            }
        }
    }
}
