// Stand-in for the host's GMSK phase and frequency error result metrics: the maximum and average of each
// error as text lines, with a fail flag beside the three that a limit test checks.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class PferResultMetrics : TextLinesDisplay {
        private double _maxRms, _maxPeak, _maxPeakPos, _maxFreq, _maxIq, _maxT0;
        private double _avgRms, _avgPeak, _avgPeakPos, _avgFreq, _avgIq, _avgT0;

        public Label FailIndRmsPhaseErr { get; } = new Label { Text = "F", Visible = false };
        public Label FailIndPeakPhaseErr { get; } = new Label { Text = "F", Visible = false };
        public Label FailIndFreqErr { get; } = new Label { Text = "F", Visible = false };

        /// <summary>Set when a fail is shown at the maximum (max hold) results rather than the averages.</summary>
        public bool ShowFailAtMaxResult { get; set; }

        public double MaxRmsPhaseErr { get { return _maxRms; } set { _maxRms = value; SetLine("Max RMS Phase Error (deg)", value); } }
        public double MaxPeakPhaseErr { get { return _maxPeak; } set { _maxPeak = value; SetLine("Max Peak Phase Error (deg)", value); } }
        public double MaxPeakPhaseSymbolPosition { get { return _maxPeakPos; } set { _maxPeakPos = value; SetLine("Max Peak Phase Error Symbol", value); } }
        public double MaxFreqError { get { return _maxFreq; } set { _maxFreq = value; SetLine("Max Frequency Error (Hz)", value); } }
        public double MaxIqOffset { get { return _maxIq; } set { _maxIq = value; SetLine("Max IQ Offset (dB)", value); } }
        public double MaxT0Offset { get { return _maxT0; } set { _maxT0 = value; SetLine("Max T0 Offset", value); } }
        public double AvgRmsPhaseErr { get { return _avgRms; } set { _avgRms = value; SetLine("RMS Phase Error (deg)", value); } }
        public double AvgPeakPhaseErr { get { return _avgPeak; } set { _avgPeak = value; SetLine("Peak Phase Error (deg)", value); } }
        public double AvgPeakPhaseSymbolPosition { get { return _avgPeakPos; } set { _avgPeakPos = value; SetLine("Peak Phase Error Symbol", value); } }
        public double AvgFreqError { get { return _avgFreq; } set { _avgFreq = value; SetLine("Frequency Error (Hz)", value); } }
        public double AvgIqOffset { get { return _avgIq; } set { _avgIq = value; SetLine("IQ Offset (dB)", value); } }
        public double AvgT0Offset { get { return _avgT0; } set { _avgT0 = value; SetLine("T0 Offset", value); } }
    }
}
