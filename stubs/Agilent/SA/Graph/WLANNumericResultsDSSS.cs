// Stand-in for the host's WLAN DSSS numeric results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANNumericResultsDSSS : FieldMetricsDisplay {
        public Label Avg_Avg_Burst_Pwr, Avg_Carr_Suppress, Avg_Clock, Avg_EVM, Avg_Freq, Avg_Gain_Imb, Avg_IQ_Offset, Avg_Kchips_EVM, Avg_PAR, Avg_Peak_Burst_Pwr, Avg_Peak_EVM, Avg_Peak_Mag_Err, Avg_Peak_Phase_Err, Avg_Quad, Avg_RMS_Mag_Err, Avg_RMS_Phase_Err, Bit_Rate, Fail_Avg_Carr_Suppress, Fail_Avg_EVM, Fail_Avg_Kchips_EVM, Fail_Max_Clock, Fail_Max_Freq, Limit_Carr_Suppress, Limit_Clock, Limit_EVM, Limit_Freq, Limit_Kchips_EVM, Max_Avg_Burst_Pwr, Max_Clock, Max_EVM, Max_Freq, Max_Gain_Imb, Max_IQ_Offset, Max_Kchips_EVM, Max_PAR, Max_Peak_Burst_Pwr, Max_Peak_EVM, Max_Peak_EVM_Index, Max_Peak_Mag_Err, Max_Peak_Mag_Err_Index, Max_Peak_Phase_Err, Max_Peak_Phase_Err_Index, Max_Quad, Max_RMS_Mag_Err, Max_RMS_Phase_Err, Min_Carrier_Suppress, Modulation_Format;
    }
}
