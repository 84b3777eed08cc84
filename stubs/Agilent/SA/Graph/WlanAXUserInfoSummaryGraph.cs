// Stand-in for the host's WLAN 802.11ax user info summary display: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXUserInfoSummaryGraph : FieldMetricsDisplay {
        public DataGridView UserInfoGridView = GridOf("Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.DataRate", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Evm", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQGainImbalance", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQQuadratureError", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.IQTimeSkew", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.MCS", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.ModFormat", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.PassFail", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Power", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.RUIndex", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.RUSize", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.SubCarrierRange", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.User");
    }
}
