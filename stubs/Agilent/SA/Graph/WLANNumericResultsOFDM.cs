// Stand-in for the host's WLAN OFDM numeric results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANNumericResultsOFDM : FieldMetricsDisplay {
        public Label Avg_Avg_Burst_Pwr, Avg_Clock, Avg_Data_EVM, Avg_Data_EVM_Pct, Avg_EVM, Avg_EVM_Pct, Avg_Freq, Avg_Gain_Imb, Avg_IQ_Offset, Avg_IQ_Time_Skew, Avg_PAR, Avg_Peak_Burst_Pwr, Avg_Peak_EVM, Avg_Peak_EVM_Pct, Avg_Pilot_EVM, Avg_Pilot_EVM_Pct, Avg_Quad, Bit_Rate, Bit_Rate_Unit, Fail_Avg_EVM, Fail_Avg_IQ_Offset, Fail_Max_Clock, Fail_Max_Freq, Label_CPE, Label_UnusedToneError, Label_UnusedToneError_Max_At, Label_UnusedToneError_Max_Ru, Label_UnusedToneError_Max_Sym, Limit_CPE_Max, Limit_Clock, Limit_EVM, Limit_Freq, Limit_IQ_Offset, Limit_UnusedToneError_Max, Max_Avg_Burst_Pwr, Max_Clock, Max_Data_EVM, Max_Data_EVM_Pct, Max_EVM, Max_EVM_Pct, Max_Freq, Max_Gain_Imb, Max_IQ_Offset, Max_IQ_Time_Skew, Max_PAR, Max_Peak_Burst_Pwr, Max_Peak_EVM, Max_Peak_EVM_Index, Max_Peak_EVM_Pct, Max_Pilot_EVM, Max_Pilot_EVM_Pct, Max_Quad, Modulation_Format, Unit_CPE_Avg_PcntRMS, Unit_CPE_Max_PcntRMS, Unit_UnusedToneError_Avg_dB, Unit_UnusedToneError_Max_dB, Value_CPE_Avg, Value_CPE_Max, Value_UnusedToneError_Avg, Value_UnusedToneError_Max, Value_UnusedToneError_Max_RuIdx, Value_UnusedToneError_Max_SymIdx;
    }
}
