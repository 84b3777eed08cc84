// Stand-in for the host graph library's Bluetooth numeric results of an EDR (enhanced data rate) packet (the full numeric view, with the limits): text fields laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class BlueTNumericResultsEDR : BlueTBaseNumericResultsEDR {
        public Label limit_DEVMpeakUpper, limit_DEVMrmsUpper, limit_OffsetILower, limit_OffsetIUpper, limit_OffsetIplusOLower, limit_OffsetIplusOUpper, limit_OffsetOLower, limit_OffsetOUpper, limit_PwrRelLower, limit_PwrRelUpper;
    }
}
