// Stand-in for the host's WLAN 802.11ax unused tone error metrics: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXUnusedToneErrorMetricGraph : FieldMetricsDisplay {
        public Label AllowedRelError_Value, BurstPower_Value, Mcs7_maxPower_Value, Mcs_Value, R_Value;
        public DataGridView UnusedToneErrorMetricView = GridOf("Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Limits", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.M", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.Margin", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.PassFail", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.SubCarrierRange", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.UnusedToneError", "Agilent.SA.Graph.WlanAXUnusedToneErrorGraph.User");
    }
}
