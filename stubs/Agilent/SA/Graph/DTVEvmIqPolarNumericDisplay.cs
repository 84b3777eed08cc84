// Stand-in for the host's digital video EVM polar numeric display: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVEvmIqPolarNumericDisplay : FieldMetricsDisplay {
        public Label ClockErr_Label, ClockErrorValue, EVM_label, EVMpk, EVMpk_Position, EVMrms, FErms, MERTest, MER_label, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, PEpk, PEpk_Position, PErms, channelPower, label26;
    }
}
