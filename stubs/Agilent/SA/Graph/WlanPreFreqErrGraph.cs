// Stand-in for the host's WLAN preamble frequency error graph: an error trace against time, drawn across StartTime..StopTime.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanPreFreqErrGraph : EvmTimeDomainGraph {
        public WlanPreFreqErrGraph() {
            Name = "WlanPreFreqErrGraph";
        }

        /// <summary>The number of markers, as the designer sets it.</summary>
        public new uint MkrsCount { get { return (uint)base.MkrsCount; } set { base.MkrsCount = (int)value; } }
    }
}
