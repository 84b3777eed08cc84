// Stand-in for the host's ISDB-T EVM result summary: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTResultMetricsSummary : FieldMetricsDisplay {
        public Label AC1EVMrms, AC1MERrms, AEVMrms, AIrmsdB, AMERrms, BEVMrms, BMERrms, CEVMrms, CMERrms, ClockErrText, EVMpk, EVMpk_Position, EVMrms, FErms, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxVal, MinVal, PEpk, PEpk_Position, PErms, QErms, TMCCEVMrms, TMCCMERrms, T_Tsb_Label, channelPower, dataEVMrms, dataMERrms, pilotEVMrms, pilotMERrms;
        public Panel m_Border, m_Border1, m_Border2;
    }
}
