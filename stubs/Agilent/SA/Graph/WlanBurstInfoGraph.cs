// Stand-in for the host's WLAN burst info display: its result fields and grids, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WlanBurstInfoGraph : FieldMetricsDisplay {
        public Label Format_Display, HTSigStat_Display, HTSigStat_Label, LSigStat_Display, LSigStat_Label, Stream_Display, Stream_Label, VHTSigA_Display, VHTSigA_Label, VHTSigB_Display, VHTSigB_Label;
        public DataGridView DataBurstGridView = GridOf("Agilent.SA.Graph.WlanBurstInfoGraph.BurstInfoType", "Agilent.SA.Graph.WlanBurstInfoGraph.Evm", "Agilent.SA.Graph.WlanBurstInfoGraph.ModFormat", "Agilent.SA.Graph.WlanBurstInfoGraph.Power", "Agilent.SA.Graph.WlanBurstInfoGraph.SymbolLen");

        /// <summary>Each value on its line beside its name (the names the presentation renames for a standard start as
        /// the 802.11n/ac ones), the bursts' table under them.</summary>
        public WlanBurstInfoGraph() {
            Stream_Label.Text = "Streams:";
            HTSigStat_Label.Text = "HT-SIG:";
            LSigStat_Label.Text = "L-SIG:";
            VHTSigA_Label.Text = "VHT-SIGA:";
            VHTSigB_Label.Text = "VHT-SIGB:";
            Row("Format:", Format_Display);
            Row(Stream_Label, Stream_Display);
            Row(HTSigStat_Label, HTSigStat_Display);
            Row(LSigStat_Label, LSigStat_Display);
            Row(VHTSigA_Label, VHTSigA_Display);
            Row(VHTSigB_Label, VHTSigB_Display);
        }
    }
}
