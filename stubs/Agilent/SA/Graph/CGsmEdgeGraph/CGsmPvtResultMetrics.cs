// Stand-in for the host's combined GSM power vs time result metrics: the selected frequency and burst,
// the RMS and peak power and the first error time as text lines ("---" where there is none), with a fail flag.
using System.Windows.Forms;

namespace Agilent.SA.Graph.CGsmEdgeGraph {
    [System.ComponentModel.DesignerCategory("")]
    public class CGsmPvtResultMetrics : TextLinesDisplay {
        private double _rms, _peak, _firstError;
        private int _freq, _burst;

        public Label FailIndicator { get; } = new Label { Text = "FAIL", Visible = false };

        public double RmsPower { get { return _rms; } set { _rms = value; SetLine("RMS Power (dBm)", Shown(value)); } }
        public double PeakPower { get { return _peak; } set { _peak = value; SetLine("Peak Power (dBm)", Shown(value)); } }
        public int SelectedFreq { get { return _freq; } set { _freq = value; SetLine("Frequency", value); } }
        public int SelectedBurst { get { return _burst; } set { _burst = value; SetLine("Burst", value); } }
        public double FirstErrorTime { get { return _firstError; } set { _firstError = value; SetLine("First Error Time (s)", Shown(value)); } }

        // A result handed in as NaN (none measured: a burst within its mask has no first error) reads "---".
        private static object Shown(double value) { return double.IsNaN(value) ? (object)"---" : value; }
    }
}
