// Stand-in for the host's DTMB EVM result summary: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTMBResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrms, EVMpk, EVMpk_Position, EVMrms, FErms, HeaderEVM, HeaderMER, HeaderMe, HeaderPE, MERTest, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxFlatnessTest, MaxVal, MinFlatnessTest, MinVal, PEpk, PEpk_Position, PErms, QErms, SIEVM, SIME, SIMER, SIPE, UIEVM, UIME, UIMER, UIPE, channelPower, clkErr;
        public Panel m_Border, m_Border1;
    }
}
