// Stand-in for the host's WLAN preamble frequency error graph: an error trace against time, drawn across the X range in points, its axis labelled StartTime..StopTime;
// the presentation gives the time axis in seconds and the Y scale in Hz (a frequency reference and per division).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanPreFreqErrGraph : EvmTimeDomainGraph {
        public WlanPreFreqErrGraph() {
            Name = "WlanPreFreqErrGraph";
            XUnit = "s";
            YUnit = "Hz";
        }

        /// <summary>The time axis' ends (s), which its labels read; the X range stays in the trace's points.</summary>
        public new double StartTime { get; set; }
        public new double StopTime { get; set; }

        protected override string XEndText(bool stop) {
            return ((stop ? StopTime : StartTime) * 1e6).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " \u03bcs";
        }

        /// <summary>The number of markers, as the designer sets it.</summary>
        public new uint MkrsCount { get { return (uint)base.MkrsCount; } set { base.MkrsCount = (int)value; } }
    }
}
