// Stand-in for the host's WLAN preamble frequency error graph: an error trace against time, drawn across StartTime..StopTime;
// the presentation gives the time axis in seconds and the Y scale in Hz (a frequency reference and per division).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanPreFreqErrGraph : EvmTimeDomainGraph {
        public WlanPreFreqErrGraph() {
            Name = "WlanPreFreqErrGraph";
            XUnit = "s";
            YUnit = "Hz";
        }

        /// <summary>The number of markers, as the designer sets it.</summary>
        public new uint MkrsCount { get { return (uint)base.MkrsCount; } set { base.MkrsCount = (int)value; } }
    }
}
