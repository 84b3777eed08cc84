// Stand-in for the host's DVB-T2 EVM numeric summary: its result fields (EVM, MER and errors by carrier kind, peaks and
// their positions, frequency and clock error), laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2ResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrmsdB, ClkErr, EVMContPilot, EVMData, EVMFCPilot, EVML1Post, EVML1Pre, EVMP2Pilot, EVMScatPilot, EVMpk, EVMpk_Position, EVMrms, FErms,
            MERContPilot, MERData, MERFCPilot, MERL1Post, MERL1Pre, MERP2Pilot, MERScatPilot, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms,
            PEpk, PEpk_Position, PErms, QErms, TSkew, TrigDelay, channelPower;
        public Panel m_Border, m_Border1;
    }
}
