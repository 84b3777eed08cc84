// Stand-in for the host's ISDB-T TMCC decoding results: its result fields, laid out by FieldMetricsDisplay in named
// lines (the current, next and set value of the partial reception and of each layer's parameters).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTTMCCDecodingResultsMetrics : FieldMetricsDisplay {
        public Label Indicator_TransParaSwitch, LACodeRate_Curr, LACodeRate_Next, LAInterleavingLen_Curr, LAInterleavingLen_Next, LAModScheme_Curr, LAModScheme_CurrSet, LAModScheme_Next, LASegs_Curr, LASegs_CurrSet, LASegs_Next, LBCodeRate_Curr, LBCodeRate_Next, LBInterleavingLen_Curr, LBInterleavingLen_Next, LBModScheme_Curr, LBModScheme_CurrSet, LBModScheme_Next, LBSegs_Curr, LBSegs_CurrSet, LBSegs_Next, LCCodeRate_Curr, LCCodeRate_Next, LCInterleavingLen_Curr, LCInterleavingLen_Next, LCModScheme_Curr, LCModScheme_CurrSet, LCModScheme_Next, LCSegs_Curr, LCSegs_CurrSet, LCSegs_Next, PR_Curr, PR_CurrSet, PR_Next, PR_label, Phase_Correction, Startup_Control, SysID, Title_label;
        public Panel m_Border, m_Border1, m_Border2, m_Border3;

        public ISDBTTMCCDecodingResultsMetrics() {
            Title_label.Text = "TMCC Decoding";
            PR_label.Text = "Partial Reception";
            Row(Title_label);
            Row("System ID", SysID);
            Row("Param Switch", Indicator_TransParaSwitch);
            Row("Startup Control", Startup_Control);
            Row("Phase Correction", Phase_Correction);
            Row("", Heads("Current", "Next", "Setting"));
            Row(PR_label, PR_Curr, PR_Next, PR_CurrSet);
            foreach (string layer in new[] { "A", "B", "C" }) {
                Row("Layer " + layer);
                Row("Modulation", Field(layer, "ModScheme_Curr"), Field(layer, "ModScheme_Next"), Field(layer, "ModScheme_CurrSet"));
                Row("Code Rate", Field(layer, "CodeRate_Curr"), Field(layer, "CodeRate_Next"));
                Row("Interleaving", Field(layer, "InterleavingLen_Curr"), Field(layer, "InterleavingLen_Next"));
                Row("Segments", Field(layer, "Segs_Curr"), Field(layer, "Segs_Next"), Field(layer, "Segs_CurrSet"));
            }
        }

        // A layer's field (LAModScheme_Curr for layer A's "ModScheme_Curr").
        private Control Field(string layer, string name) => (Control)GetType().GetField("L" + layer + name).GetValue(this);

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
