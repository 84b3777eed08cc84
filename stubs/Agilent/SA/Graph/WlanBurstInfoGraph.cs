// Stand-in for the host's WLAN burst info display: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanBurstInfoGraph : FieldMetricsDisplay {
        public Label Format_Display, HTSigStat_Display, HTSigStat_Label, LSigStat_Display, LSigStat_Label, Stream_Display, Stream_Label, VHTSigA_Display, VHTSigA_Label, VHTSigB_Display, VHTSigB_Label;
        public DataGridView DataBurstGridView = GridOf("Agilent.SA.Graph.WlanBurstInfoGraph.BurstInfoType", "Agilent.SA.Graph.WlanBurstInfoGraph.Evm", "Agilent.SA.Graph.WlanBurstInfoGraph.ModFormat", "Agilent.SA.Graph.WlanBurstInfoGraph.Power", "Agilent.SA.Graph.WlanBurstInfoGraph.SymbolLen");
    }
}
