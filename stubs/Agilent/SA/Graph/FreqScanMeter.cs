// Stand-in for the host's frequency scan meter bar: the EMI meter (one bar a detector) beside the
// scan trace.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class FreqScanMeter : Meter {
        /// <summary>The unit text of the bars' levels.</summary>
        public string YAxisUnit { get; set; }
        /// <summary>The frequency the meters measure at, written under the bars.</summary>
        public double DetFreq {
            get { return _detFreq; }
            set {
                _detFreq = value;
                LowerLeftText = Keysight.SA.Data.UnitFormat.Format(value, "Hz");
                XLeftText.Visible = true;
                RequestRedraw();
            }
        }

        private double _detFreq;
    }
}
