// Stand-in for the host's digital cable quad view metrics: its result fields, laid out by FieldMetricsDisplay in named lines
// (rms, peak and the peak's symbol of each error, with the units the presentation writes).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVQuadViewResultMetrics : FieldMetricsDisplay {
        public Label SepEVMRef, _PeakEvm, _PeakEvmPosition, _PeakEvmUnit, _PeakMagErr, _PeakMagErrPosition, _PeakMagErrUnit, _PeakMer, _PeakMerPosition, _PeakPhaseErr, _PeakPhaseErrPosition, _PeakPhaseErrUnit, _RmsEvm, _RmsEvmUnit, _RmsMagErr, _RmsMagErrUnit, _RmsMer, _RmsPhaseErr, _RmsPhaseErrUnit;

        public DigitalCATVQuadViewResultMetrics() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Row("EVM:", _RmsEvm, _RmsEvmUnit, _PeakEvm, _PeakEvmUnit, _PeakEvmPosition);
            Row("EVM Ref:", SepEVMRef);
            Row("MER:", _RmsMer, Name("dB rms"), _PeakMer, Name("dB pk at sym"), _PeakMerPosition);
            Row("Mag Err:", _RmsMagErr, _RmsMagErrUnit, _PeakMagErr, _PeakMagErrUnit, _PeakMagErrPosition);
            Row("Phase Err:", _RmsPhaseErr, _RmsPhaseErrUnit, _PeakPhaseErr, _PeakPhaseErrUnit, _PeakPhaseErrPosition);
        }
    }
}
