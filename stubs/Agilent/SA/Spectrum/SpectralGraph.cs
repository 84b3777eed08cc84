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
        /// <summary>The graph's title text item (hidden unless a derived graph shows it).</summary>
        protected SimpleTextDisplay m_title = new SimpleTextDisplay("Title") { Visible = false };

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
