// Stand-in for the host's WLAN 802.11ax SIG-B common info display: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanAXSigBCommonInfoGraph : FieldMetricsDisplay {
        public DataGridView UserInfoGridView = GridOf("Agilent.SA.Graph.WlanAXSigBCommonInfoGraph.User", "Agilent.SA.WlanAXSigBCommonInfoGraph.CRC", "Agilent.SA.WlanAXSigBCommonInfoGraph.Center26toneRU", "Agilent.SA.WlanAXSigBCommonInfoGraph.RuAllocationSignaling", "Agilent.SA.WlanAXSigBCommonInfoGraph.Tailing");
    }
}
