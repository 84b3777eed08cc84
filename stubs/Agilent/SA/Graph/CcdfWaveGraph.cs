// Stand-in for the host's CCDF waveform graph: the power envelope over time as the waveform graph draws it,
// with the bars that mark the measured interval. The envelope is a power: its axis reads dBm, and the graph
// notes the envelope's samples and their spacing under it.
using System.Globalization;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CcdfWaveGraph : IQWaveformGraph {
        public AcprBarCollection Bars { get; } = new AcprBarCollection();

        // Each envelope sample stands at its time, on whatever span the view sets.
        public CcdfWaveGraph() {
            PointsAtX = true;
        }

        /// <summary>Designer-set: the markers read I/Q values (kept as set).</summary>
        public bool IsIQMarker { get; set; }

        /// <summary>Sets the graph up for the power envelope (dBm over time).</summary>
        public new void ConfigForWaveform() {
            base.ConfigForWaveform();
            YUnit = "dBm";
        }

        protected override string Annotation() {
            GraphTrace trace = Traces[0];
            int n = trace.Data == null ? 0 : trace.Data.Length;
            return string.Format(CultureInfo.InvariantCulture, "Samples {0}  {1}/pt", n, Keysight.SA.Data.UnitFormat.Format(trace.StepX, "s"));
        }
    }
}
