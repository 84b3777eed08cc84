// Stand-in for the host's WLAN 802.11ax SIG-B user info display: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXSigBUserInfoGraph : FieldMetricsDisplay {
        public DataGridView UserInfoGridView = GridOf("Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Coding", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.DCM", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.MCS", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.Nsts", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.StaID", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.TxBeamforming", "Agilent.SA.Graph.WlanAXUserInfoSummaryGraph.User");
    }
}
