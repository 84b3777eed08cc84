// Stand-in for the host's WLAN 802.11ax unused tone error metrics: its result fields, laid out by FieldMetricsDisplay in named
// lines (the MCS, the MCS 7 maximum power, R, the allowed relative error and the burst power), and its grid.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXUnusedToneErrorMetricGraph : FieldMetricsDisplay {
        public Label AllowedRelError_Value, BurstPower_Value, Mcs7_maxPower_Value, Mcs_Value, R_Value;
        public DataGridView UnusedToneErrorMetricView = GridOf("Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Limits", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.M", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Margin", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.PassFail", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.SubCarrierRange", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.UnusedToneError", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.User");

        public WlanAXUnusedToneErrorMetricGraph() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("MCS:", Mcs_Value, Name("MCS7 Max Pwr:"), Mcs7_maxPower_Value);
            Row("R:", R_Value, Name("Allowed Error:"), AllowedRelError_Value);
            Row("Burst Power:", BurstPower_Value);
        }
    }
}
