// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the full numeric view, with the limits): text fields laid out by FieldMetricsDisplay,
// each result's limits on its line after its values, the lower (which the presentation opens with "(") before the upper.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTNumericResultsEDR : BlueTBaseNumericResultsEDR {
        public Label limit_DEVMpeakUpper, limit_DEVMrmsUpper, limit_OffsetILower, limit_OffsetIUpper, limit_OffsetIplusOLower, limit_OffsetIplusOUpper, limit_OffsetOLower, limit_OffsetOUpper, limit_PwrRelLower, limit_PwrRelUpper;

        protected override Control[] LimitsOf(string result) {
            switch (result) {
                case null: return Texts(MetricsTextColor, "Limits", "");
                case "OffsetI": return new Control[] { limit_OffsetILower, limit_OffsetIUpper };
                case "OffsetO": return new Control[] { limit_OffsetOLower, limit_OffsetOUpper };
                case "OffsetIplusO": return new Control[] { limit_OffsetIplusOLower, limit_OffsetIplusOUpper };
                case "DEVMrms": return new Control[] { new Label { Height = 18 }, limit_DEVMrmsUpper };
                case "DEVMpeak": return new Control[] { new Label { Height = 18 }, limit_DEVMpeakUpper };
                case "PwrRel": return new Control[] { limit_PwrRelLower, limit_PwrRelUpper };
                default: return new Control[] { new Label { Height = 18 }, new Label { Height = 18 } };
            }
        }
    }
}
