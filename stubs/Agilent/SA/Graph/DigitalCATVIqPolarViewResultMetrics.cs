// Stand-in for the host's digital cable I/Q polar view metrics: its result fields, laid out by FieldMetricsDisplay in named lines.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVIqPolarViewResultMetrics : FieldMetricsDisplay {
        public Label EVMRef, _ClkErrUnit, _ClkError, _GainImb, _IQOffset, _PeakEvm, _PeakEvmPosition, _PeakMagErr, _PeakMagErrPosition, _PeakMer, _PeakMerPosition, _PeakPhaseErr, _PeakPhaseErrPosition, _QuadErr, _RmsEvm, _RmsFreqErr, _RmsFreqErrUnit, _RmsMagErr, _RmsMer, _RmsPhaseErr, _Snr, _TxPower;

        public DigitalCATVIqPolarViewResultMetrics() {
            Row("", new Label { Text = "rms", ForeColor = MetricsTextColor }, new Label { Text = "peak", ForeColor = MetricsTextColor }, new Label { Text = "at symbol", ForeColor = MetricsTextColor });
            Row("EVM (%):", _RmsEvm, _PeakEvm, _PeakEvmPosition);
            Row("EVM Ref:", EVMRef);
            Row("MER (dB):", _RmsMer, _PeakMer, _PeakMerPosition);
            Row("Mag Err (%):", _RmsMagErr, _PeakMagErr, _PeakMagErrPosition);
            Row("Phase Err:", _RmsPhaseErr, _PeakPhaseErr, _PeakPhaseErrPosition);
            Row("Freq Err:", _RmsFreqErr, _RmsFreqErrUnit);
            Row("Clock Err:", _ClkError, _ClkErrUnit);
            Row("IQ Offset:", _IQOffset);
            Row("Quad Err:", _QuadErr);
            Row("Gain Imb:", _GainImb);
            Row("SNR:", _Snr);
            Row("Tx Power:", _TxPower);
        }
    }
}
