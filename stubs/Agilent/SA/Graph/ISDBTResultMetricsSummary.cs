// Stand-in for the host's ISDB-T EVM result summary: its result fields, laid out by FieldMetricsDisplay in named lines
// (rms, peak and the peak's position of each error; EVM and MER of each layer and of data, pilot, TMCC and AC1 carriers; the rest one a line).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ISDBTResultMetricsSummary : FieldMetricsDisplay {
        public Label AC1EVMrms, AC1MERrms, AEVMrms, AIrmsdB, AMERrms, BEVMrms, BMERrms, CEVMrms, CMERrms, ClockErrText, EVMpk, EVMpk_Position, EVMrms, FErms, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxVal, MinVal, PEpk, PEpk_Position, PErms, QErms, TMCCEVMrms, TMCCMERrms, T_Tsb_Label, channelPower, dataEVMrms, dataMERrms, pilotEVMrms, pilotMERrms;
        public Panel m_Border, m_Border1, m_Border2;

        public ISDBTResultMetricsSummary() {
            T_Tsb_Label.Text = "ISDB-T";
            Row(T_Tsb_Label);
            Row("", Heads("rms", "peak"));
            Row("EVM", EVMrms, EVMpk, EVMpk_Position);
            Row("MER", MERrms, MERpk, MERpk_Position);
            Row("Mag Err", MErms, MEpk, MEpk_Position);
            Row("Phase Err", PErms, PEpk, PEpk_Position);
            Row("", Heads("Layer A", "Layer B", "Layer C"));
            Row("EVM", AEVMrms, BEVMrms, CEVMrms);
            Row("MER", AMERrms, BMERrms, CMERrms);
            Row("", Heads("Data", "Pilot", "TMCC", "AC1"));
            Row("EVM", dataEVMrms, pilotEVMrms, TMCCEVMrms, AC1EVMrms);
            Row("MER", dataMERrms, pilotMERrms, TMCCMERrms, AC1MERrms);
            Row("Freq Err", FErms);
            Row("Clock Err", ClockErrText);
            Row("Gain Imbalance", AIrmsdB);
            Row("Quad Err", QErms);
            Row("Channel Power", channelPower);
            Row("Flatness Max", MaxVal);
            Row("Flatness Min", MinVal);
        }

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
