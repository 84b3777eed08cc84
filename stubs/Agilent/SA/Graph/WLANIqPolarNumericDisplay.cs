// Stand-in for the host's WLAN OFDM polar view numeric results: its result fields, laid out by FieldMetricsDisplay in named lines
// (the average and maximum of each result, a failed limit's flag).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANIqPolarNumericDisplay : FieldMetricsDisplay {
        public Label AVG_Avg_Power, AVG_CPE, AVG_CPE_Deg, AVG_Clock, AVG_EVM, AVG_Freq, AVG_Offset, AVG_PEAK, AVG_Peak_Power, AVG_UnusedToneError, Avg_Data_EVM, Avg_Pilot_EVM, Fail_Avg_EVM, Fail_Avg_Offset, Fail_MAX_Clock, Fail_MAX_Freq, Label_Avg_CPE_Deg, Label_Avg_CPE_PcntRMS, Label_Avg_UnusedToneError, Label_Avg_UnusedToneError_dB, Label_MAX_UnusedToneError_dB, Label_Max_CPE_Deg, Label_Max_CPE_PcntRMS, Label_Max_UnusedToneError, Label_RMS_CPE, Label_RMS_UnusedToneError, MAX_Avg_Power, MAX_CPE, MAX_CPE_Deg, MAX_Clock, MAX_Data_EVM, MAX_EVM, MAX_Freq, MAX_Offset, MAX_PEAK, MAX_Peak_Power, MAX_Pilot_EVM, MAX_UnusedToneError, TimeOffsetValue, label_Clock_Err;

        public WLANIqPolarNumericDisplay() {
            Label_RMS_CPE.Text = "CPE (%rms)";
            Label_Avg_CPE_Deg.Text = "CPE (deg)";
            Label_RMS_UnusedToneError.Text = "Unused Tone";
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_MAX_Freq, Fail_MAX_Clock, Fail_Avg_Offset }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
            }
            Row(label_Clock_Err);
            Row("", new Label { Text = "Average", ForeColor = MetricsTextColor }, new Label { Text = "Maximum", ForeColor = MetricsTextColor });
            Row("RMS EVM", AVG_EVM, MAX_EVM, Fail_Avg_EVM);
            Row("Peak EVM", AVG_PEAK, MAX_PEAK);
            Row("Pilot EVM", Avg_Pilot_EVM, MAX_Pilot_EVM);
            Row("Data EVM", Avg_Data_EVM, MAX_Data_EVM);
            Row("Freq Error", AVG_Freq, MAX_Freq, Fail_MAX_Freq);
            Row("Clock Error", AVG_Clock, MAX_Clock, Fail_MAX_Clock);
            Row("IQ Offset", AVG_Offset, MAX_Offset, Fail_Avg_Offset);
            Row("Avg Power", AVG_Avg_Power, MAX_Avg_Power);
            Row("Peak Power", AVG_Peak_Power, MAX_Peak_Power);
            Row("Time Offset", TimeOffsetValue);
            Row(Label_RMS_CPE, AVG_CPE, MAX_CPE);
            Row(Label_Avg_CPE_Deg, AVG_CPE_Deg, MAX_CPE_Deg);
            Row(Label_RMS_UnusedToneError, AVG_UnusedToneError, MAX_UnusedToneError);
        }
    }
}
