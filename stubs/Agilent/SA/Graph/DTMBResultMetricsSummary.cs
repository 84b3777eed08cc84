// Stand-in for the host's DTMB EVM result summary: its result fields, laid out by FieldMetricsDisplay in named lines
// (rms, peak and the peak's position of each error; each error of the frame header, system information and user information; the rest one a line).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTMBResultMetricsSummary : FieldMetricsDisplay {
        public Label AIrms, EVMpk, EVMpk_Position, EVMrms, FErms, HeaderEVM, HeaderMER, HeaderMe, HeaderPE, MERTest, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, MaxFlatnessTest, MaxVal, MinFlatnessTest, MinVal, PEpk, PEpk_Position, PErms, QErms, SIEVM, SIME, SIMER, SIPE, UIEVM, UIME, UIMER, UIPE, channelPower, clkErr;
        public Panel m_Border, m_Border1;

        public DTMBResultMetricsSummary() {
            Row("", Heads("rms", "peak"));
            Row("EVM", EVMrms, EVMpk, EVMpk_Position);
            Row("MER", MERrms, MERpk, MERpk_Position, MERTest);
            Row("Mag Err", MErms, MEpk, MEpk_Position);
            Row("Phase Err", PErms, PEpk, PEpk_Position);
            Row("", Heads("Header", "Sys Info", "User Info"));
            Row("EVM", HeaderEVM, SIEVM, UIEVM);
            Row("MER", HeaderMER, SIMER, UIMER);
            Row("Mag Err", HeaderMe, SIME, UIME);
            Row("Phase Err", HeaderPE, SIPE, UIPE);
            Row("Freq Err", FErms);
            Row("Clock Err", clkErr);
            Row("Gain Imbalance", AIrms);
            Row("Quad Err", QErms);
            Row("Channel Power", channelPower);
            Row("Flatness Max", MaxVal, MaxFlatnessTest);
            Row("Flatness Min", MinVal, MinFlatnessTest);
            MERTest.Width = MaxFlatnessTest.Width = MinFlatnessTest.Width = 20;
        }

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
