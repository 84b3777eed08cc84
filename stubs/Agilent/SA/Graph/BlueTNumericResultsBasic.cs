// Stand-in for the host graph library's Bluetooth numeric results of a basic rate and LE packet (the full numeric view, with the limits): text fields laid out by FieldMetricsDisplay,
// each result's limits on its line after its values, the lower (which the presentation opens with "(") before the upper.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTNumericResultsBasic : BlueTBaseNumericResultsBasic {
        public Label label6, limit_CFToleranceLower, limit_CFToleranceUpper, limit_DF1AvgLower, limit_DF1AvgUpper, limit_DF2DF1RatioLower, limit_DF2MaxLower, limit_DriftRateLower, limit_DriftRateUpper, limit_FreqDriftLower, limit_FreqDriftUpper, limit_PwrAvgLower, limit_PwrAvgUpper, limit_PwrPeakUpper;

        protected override Control[] LimitsOf(string result) {
            switch (result) {
                case null: return Texts(MetricsTextColor, "Limits", "");
                case "PwrAvg": return new Control[] { limit_PwrAvgLower, limit_PwrAvgUpper };
                case "PwrPeak": return new Control[] { label6, limit_PwrPeakUpper }; // label6 stands left of the peak limit
                case "DF1Avg": return new Control[] { limit_DF1AvgLower, limit_DF1AvgUpper };
                case "DF2Max": return new Control[] { limit_DF2MaxLower, new Label { Height = 18 } };
                case "DF2DF1Ratio": return new Control[] { limit_DF2DF1RatioLower, new Label { Height = 18 } };
                case "FreqDrift": return new Control[] { limit_FreqDriftLower, limit_FreqDriftUpper };
                case "DriftRate": return new Control[] { limit_DriftRateLower, limit_DriftRateUpper };
                case "CFTolerance": return new Control[] { limit_CFToleranceLower, limit_CFToleranceUpper };
                default: return new Control[] { new Label { Height = 18 }, new Label { Height = 18 } };
            }
        }
    }
}
