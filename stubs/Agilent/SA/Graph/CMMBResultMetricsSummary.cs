// Stand-in for the host's CMMB result summary: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CMMBResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrmsdB, EVMContPilot, EVMData, EVMScatPilot, EVMpk, EVMpk_Position, EVMrms, FErms, MERContPilot, MERData, MERScatPilot, MERTest, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxFlatnessTest, MaxVal, MinFlatnessTest, MinVal, PEpk, PEpk_Position, PErms, QErms, RegIndex, TSkew, TransIndex, TrigDelay, channelPower;
        public Panel m_Border, m_Border1;
    }
}
