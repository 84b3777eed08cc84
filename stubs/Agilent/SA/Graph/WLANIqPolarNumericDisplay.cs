// Stand-in for the host's WLAN OFDM polar view numeric results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANIqPolarNumericDisplay : FieldMetricsDisplay {
        public Label AVG_Avg_Power, AVG_CPE, AVG_CPE_Deg, AVG_Clock, AVG_EVM, AVG_Freq, AVG_Offset, AVG_PEAK, AVG_Peak_Power, AVG_UnusedToneError, Avg_Data_EVM, Avg_Pilot_EVM, Fail_Avg_EVM, Fail_Avg_Offset, Fail_MAX_Clock, Fail_MAX_Freq, Label_Avg_CPE_Deg, Label_Avg_CPE_PcntRMS, Label_Avg_UnusedToneError, Label_Avg_UnusedToneError_dB, Label_MAX_UnusedToneError_dB, Label_Max_CPE_Deg, Label_Max_CPE_PcntRMS, Label_Max_UnusedToneError, Label_RMS_CPE, Label_RMS_UnusedToneError, MAX_Avg_Power, MAX_CPE, MAX_CPE_Deg, MAX_Clock, MAX_Data_EVM, MAX_EVM, MAX_Freq, MAX_Offset, MAX_PEAK, MAX_Peak_Power, MAX_Pilot_EVM, MAX_UnusedToneError, TimeOffsetValue, label_Clock_Err;
    }
}
