// Stand-in for the host's digital cable quad view metrics: its result fields, laid out by FieldMetricsDisplay in named lines
// (rms, peak and the peak's symbol of each error, with the units the presentation writes).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVQuadViewResultMetrics : FieldMetricsDisplay {
        public Label SepEVMRef, _PeakEvm, _PeakEvmPosition, _PeakEvmUnit, _PeakMagErr, _PeakMagErrPosition, _PeakMagErrUnit, _PeakMer, _PeakMerPosition, _PeakPhaseErr, _PeakPhaseErrPosition, _PeakPhaseErrUnit, _RmsEvm, _RmsEvmUnit, _RmsMagErr, _RmsMagErrUnit, _RmsMer, _RmsPhaseErr, _RmsPhaseErrUnit;

        public DigitalCATVQuadViewResultMetrics() {
            Label merRmsUnit = new Label { Text = "dB rms", ForeColor = MetricsTextColor }, merPeakUnit = new Label { Text = "dB pk at sym", ForeColor = MetricsTextColor };
            Row("EVM:", _RmsEvm, _RmsEvmUnit, _PeakEvm, _PeakEvmUnit, _PeakEvmPosition);
            Row("EVM Ref:", SepEVMRef);
            Row("MER:", _RmsMer, merRmsUnit, _PeakMer, merPeakUnit, _PeakMerPosition);
            Row("Mag Err:", _RmsMagErr, _RmsMagErrUnit, _PeakMagErr, _PeakMagErrUnit, _PeakMagErrPosition);
            Row("Phase Err:", _RmsPhaseErr, _RmsPhaseErrUnit, _PeakPhaseErr, _PeakPhaseErrUnit, _PeakPhaseErrPosition);
            // Narrow columns, so that a line fits the quarter of the screen the quad view gives it.
            foreach (Label value in new[] { _RmsEvm, _PeakEvm, _RmsMer, _PeakMer, _RmsMagErr, _PeakMagErr, _RmsPhaseErr, _PeakPhaseErr })
                value.Width = 60;
            foreach (Label unit in new[] { _RmsEvmUnit, merRmsUnit, _RmsMagErrUnit, _RmsPhaseErrUnit })
                unit.Width = 45;
            foreach (Label unit in new[] { _PeakEvmUnit, merPeakUnit, _PeakMagErrUnit, _PeakPhaseErrUnit })
                unit.Width = 80;
            foreach (Label position in new[] { _PeakEvmPosition, _PeakMerPosition, _PeakMagErrPosition, _PeakPhaseErrPosition })
                position.Width = 40;
        }
    }
}
