// Stand-in for the host's digital video EVM quad view numeric display: its result fields, laid out by FieldMetricsDisplay in named
// lines (rms and peak of each error; the names the presentation writes, or the plain ones it leaves).
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVEvmQuadNumeric : FieldMetricsDisplay {
        public Label AIrmsdB, EVM_label, EVMpeak, EVMrms, MERTest, MER_label, MERpeak, MERrms, ME_label, MEpk, MErms, PE_label, PEpk, PErms, QErms, SegLayerIndex, TimingSkew, TimingSkew_label;
        public Panel m_Border;

        public DTVEvmQuadNumeric() {
            EVM_label.Text = "EVM:";
            MER_label.Text = "MER:";
            ME_label.Text = "Mag Err:";
            PE_label.Text = "Phase Err:";
            TimingSkew_label.Text = "Timing Skew:";
            // The lines start under the band where the DVB-T2 view writes the PLP over the display.
            Padding = new Padding(0, 36, 0, 0);
            Row(SegLayerIndex);
            Row("", Heads("rms", "peak"));
            Row(EVM_label, EVMrms, EVMpeak);
            Row(MER_label, MERrms, MERpeak, MERTest);
            Row(ME_label, MErms, MEpk);
            Row(PE_label, PErms, PEpk);
            Row("Gain Imb:", AIrmsdB);
            Row("Quad Err:", QErms);
            Row(TimingSkew_label, TimingSkew);
            MERTest.Width = 20;
            SegLayerIndex.Width = 300;
        }

        private Control[] Heads(params string[] texts) => texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
    }
}
