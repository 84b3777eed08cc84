// Stand-in for the host's CCDF waveform graph: the power envelope over time as the waveform graph draws it,
// with the bars that mark the measured interval.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CcdfWaveGraph : IQWaveformGraph {
        public AcprBarCollection Bars { get; } = new AcprBarCollection();

        /// <summary>Designer-set: the markers read I/Q values (kept as set).</summary>
        public bool IsIQMarker { get; set; }
    }
}
