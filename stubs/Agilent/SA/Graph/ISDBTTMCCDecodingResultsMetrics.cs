// Stand-in for the host's ISDB-T TMCC decoding results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTTMCCDecodingResultsMetrics : FieldMetricsDisplay {
        public Label Indicator_TransParaSwitch, LACodeRate_Curr, LACodeRate_Next, LAInterleavingLen_Curr, LAInterleavingLen_Next, LAModScheme_Curr, LAModScheme_CurrSet, LAModScheme_Next, LASegs_Curr, LASegs_CurrSet, LASegs_Next, LBCodeRate_Curr, LBCodeRate_Next, LBInterleavingLen_Curr, LBInterleavingLen_Next, LBModScheme_Curr, LBModScheme_CurrSet, LBModScheme_Next, LBSegs_Curr, LBSegs_CurrSet, LBSegs_Next, LCCodeRate_Curr, LCCodeRate_Next, LCInterleavingLen_Curr, LCInterleavingLen_Next, LCModScheme_Curr, LCModScheme_CurrSet, LCModScheme_Next, LCSegs_Curr, LCSegs_CurrSet, LCSegs_Next, PR_Curr, PR_CurrSet, PR_Next, PR_label, Phase_Correction, Startup_Control, SysID, Title_label;
        public Panel m_Border, m_Border1, m_Border2, m_Border3;
    }
}
