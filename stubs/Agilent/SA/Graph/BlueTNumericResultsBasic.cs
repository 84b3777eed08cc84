// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the full numeric view, with the limits): text fields laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTNumericResultsBasic : BlueTBaseNumericResultsBasic {
        public Label label6, limit_CFToleranceLower, limit_CFToleranceUpper, limit_DF1AvgLower, limit_DF1AvgUpper, limit_DF2DF1RatioLower, limit_DF2MaxLower, limit_DriftRateLower, limit_DriftRateUpper, limit_FreqDriftLower, limit_FreqDriftUpper, limit_PwrAvgLower, limit_PwrAvgUpper, limit_PwrPeakUpper;
    }
}
