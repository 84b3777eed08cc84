// Stand-in for the host's digital cable result summary: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVResultMetricsSummary : FieldMetricsDisplay {
        public Label ClockError, EVMpk, EVMpk_Position, EVMrms, FErms, GIrms, IJValueText, IQOffsetrms, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, PEpk, PEpk_Position, PErms, QErms, SNR_label, SNRrms, SepEVMRef, channelPower;
        public Panel m_Border1;
    }
}
