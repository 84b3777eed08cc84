// Stand-in for the host's digital video EVM polar numeric display: its result fields, laid out by FieldMetricsDisplay
// in named lines (rms, peak and the peak's position of each error; the frequency error, Tx power and clock error).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVEvmIqPolarNumericDisplay : FieldMetricsDisplay {
        public Label ClockErr_Label, ClockErrorValue, EVM_label, EVMpk, EVMpk_Position, EVMrms, FErms, MERTest, MER_label, MERpk, MERpk_Position, MERrms, MEpk, MEpk_Position, MErms, PEpk, PEpk_Position, PErms, channelPower, label26;

        public DTVEvmIqPolarNumericDisplay() {
            EVM_label.Text = "EVM:";
            MER_label.Text = "MER:";
            label26.Text = "Tx Power:";
            ClockErr_Label.Text = "Clock Err:";
            ClockErr_Label.Visible = ClockErrorValue.Visible = false;
            Row("", new Label { Text = "rms", ForeColor = MetricsTextColor }, new Label { Text = "peak", ForeColor = MetricsTextColor });
            Row(EVM_label, EVMrms, EVMpk, EVMpk_Position);
            Row(MER_label, MERrms, MERpk, MERpk_Position);
            Row("Mag Err:", MErms, MEpk, MEpk_Position);
            Row("Phase Err:", PErms, PEpk, PEpk_Position);
            Row("Freq Err:", FErms);
            Row(label26, channelPower);
            Row(ClockErr_Label, ClockErrorValue);
        }
    }
}
