// Stand-in for the host's CMMB result summary: its result fields, laid out by FieldMetricsDisplay in named lines
// (rms, peak and the peak's position of each error; EVM and MER of data, continual and scattered pilots; the rest one a line).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CMMBResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrmsdB, EVMContPilot, EVMData, EVMScatPilot, EVMpk, EVMpk_Position, EVMrms, FErms, MERContPilot, MERData, MERScatPilot, MERTest, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxFlatnessTest, MaxVal, MinFlatnessTest, MinVal, PEpk, PEpk_Position, PErms, QErms, RegIndex, TSkew, TransIndex, TrigDelay, channelPower;
        public Panel m_Border, m_Border1;

        public CMMBResultMetricsSummary() {
            Row("", Heads("rms", "peak"));
            Row("EVM", EVMrms, EVMpk, EVMpk_Position);
            Row("MER", MERrms, MERpk, MERpk_Position, MERTest);
            Row("Mag Err", MErms, MEpk, MEpk_Position);
            Row("Phase Err", PErms, PEpk, PEpk_Position);
            Row("", Heads("Data", "Cont Pilot", "Scat Pilot"));
            Row("EVM", EVMData, EVMContPilot, EVMScatPilot);
            Row("MER", MERData, MERContPilot, MERScatPilot);
            Row("Freq Err", FErms);
            Row("Gain Imbalance", AIrmsdB);
            Row("Quad Err", QErms);
            Row("Timing Skew", TSkew);
            Row("Channel Power", channelPower);
            Row("Trig Delay", TrigDelay);
            Row("Flatness Max", MaxVal, MaxFlatnessTest);
            Row("Flatness Min", MinVal, MinFlatnessTest);
            Row("Region Index", RegIndex);
            Row("Trans Index", TransIndex);
            MERTest.Width = MaxFlatnessTest.Width = MinFlatnessTest.Width = 20;
        }

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
