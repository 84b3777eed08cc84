// Stand-in for the host's digital cable result summary: its result fields, laid out by FieldMetricsDisplay in named lines.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVResultMetricsSummary : FieldMetricsDisplay {
        public Label ClockError, EVMpk, EVMpk_Position, EVMrms, FErms, GIrms, IJValueText, IQOffsetrms, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, PEpk, PEpk_Position, PErms, QErms, SNR_label, SNRrms, SepEVMRef, channelPower;
        public Panel m_Border1;

        public DigitalCATVResultMetricsSummary() {
            SNR_label.Text = "SNR:";
            Row("", new Label { Text = "rms", ForeColor = MetricsTextColor }, new Label { Text = "peak", ForeColor = MetricsTextColor });
            Row("EVM (%):", EVMrms, EVMpk, EVMpk_Position);
            Row("EVM Ref:", SepEVMRef);
            Row("MER (dB):", MERrms, MERpk, MERpk_Position);
            Row("Mag Err (%):", MErms, MEpk, MEpk_Position);
            Row("Phase Err:", PErms, PEpk, PEpk_Position);
            Row("Freq Err:", FErms);
            Row(SNR_label, SNRrms);
            Row("IQ Offset:", IQOffsetrms);
            Row("Quad Err:", QErms);
            Row("Gain Imb:", GIrms);
            Row("Clock Err:", ClockError);
            Row("Tx Power:", channelPower);
            Row("I/J:", IJValueText);
        }
    }
}
