// Stand-in for the host's digital cable quad view metrics: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVQuadViewResultMetrics : FieldMetricsDisplay {
        public Label SepEVMRef, _PeakEvm, _PeakEvmPosition, _PeakEvmUnit, _PeakMagErr, _PeakMagErrPosition, _PeakMagErrUnit, _PeakMer, _PeakMerPosition, _PeakPhaseErr, _PeakPhaseErrPosition, _PeakPhaseErrUnit, _RmsEvm, _RmsEvmUnit, _RmsMagErr, _RmsMagErrUnit, _RmsMer, _RmsPhaseErr, _RmsPhaseErrUnit;
    }
}
