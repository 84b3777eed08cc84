// Stand-in for the host's digital cable I/Q polar view metrics: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVIqPolarViewResultMetrics : FieldMetricsDisplay {
        public Label EVMRef, _ClkErrUnit, _ClkError, _GainImb, _IQOffset, _PeakEvm, _PeakEvmPosition, _PeakMagErr, _PeakMagErrPosition, _PeakMer, _PeakMerPosition, _PeakPhaseErr, _PeakPhaseErrPosition, _QuadErr, _RmsEvm, _RmsFreqErr, _RmsFreqErrUnit, _RmsMagErr, _RmsMer, _RmsPhaseErr, _Snr, _TxPower;
    }
}
