// Stand-in for the host's DVB-T2 EVM numeric summary: its result fields (EVM, MER and errors by carrier kind, peaks and
// their positions, frequency and clock error), laid out by FieldMetricsDisplay in named lines.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DVBT2ResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrmsdB, ClkErr, EVMContPilot, EVMData, EVMFCPilot, EVML1Post, EVML1Pre, EVMP2Pilot, EVMScatPilot, EVMpk, EVMpk_Position, EVMrms, FErms,
            MERContPilot, MERData, MERFCPilot, MERL1Post, MERL1Pre, MERP2Pilot, MERScatPilot, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms,
            PEpk, PEpk_Position, PErms, QErms, TSkew, TrigDelay, channelPower;
        public Panel m_Border, m_Border1;

        public DVBT2ResultMetricsSummary() {
            Row("", new Label { Text = "rms", ForeColor = MetricsTextColor }, new Label { Text = "peak", ForeColor = MetricsTextColor });
            Row("EVM:", EVMrms, EVMpk, EVMpk_Position);
            Row("MER:", MERrms, MERpk, MERpk_Position);
            Row("Mag Err:", MErms, MEpk, MEpk_Position);
            Row("Phase Err:", PErms, PEpk, PEpk_Position);
            Row("Freq Err:", FErms);
            Row("Quad Err:", QErms);
            Row("Amp Imb:", AIrmsdB);
            Row("Timing Skew:", TSkew);
            Row("", new Label { Text = "EVM", ForeColor = MetricsTextColor }, new Label { Text = "MER", ForeColor = MetricsTextColor });
            Row("Data:", EVMData, MERData);
            Row("L1-Pre:", EVML1Pre, MERL1Pre);
            Row("L1-Post:", EVML1Post, MERL1Post);
            Row("Cont Pilot:", EVMContPilot, MERContPilot);
            Row("Scat Pilot:", EVMScatPilot, MERScatPilot);
            Row("P2 Pilot:", EVMP2Pilot, MERP2Pilot);
            Row("FC Pilot:", EVMFCPilot, MERFCPilot);
            Row("Tx Power:", channelPower);
            Row("Clock Err:", ClkErr);
            Row("Trig Delay:", TrigDelay);
        }
    }
}
