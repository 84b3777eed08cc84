// Stand-in for the host's WLAN OFDM quad view numeric results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANQuadViewNumericResultsOFDM : FieldMetricsDisplay {
        public Label Avg_Avg_Power, Avg_Clock, Avg_Data_Evm, Avg_EVM, Avg_Freq, Avg_Gain_Imb, Avg_Gain_Imb_dB, Avg_IQ_Offset, Avg_Peak, Avg_Peak_Power, Avg_Pilot_Evm, Avg_Quad, Clock_label, Fail_Avg_EVM, Fail_Avg_IQ_Offset, Fail_Max_Clock, Fail_Max_Freq, Freq_label, IQ_Gain_label, IQ_Offset_Label, Max_Avg_Power, Max_Clock, Max_Data_Evm, Max_EVM, Max_Freq, Max_Gain_Imb, Max_Gain_Imb_dB, Max_IQ_Offset, Max_Peak, Max_Peak_Power, Max_Pilot_Evm, Max_Quad, Quad_Label, label_Avg_EVM_dB, label_Avg_IQ_Offset_dB, label_Avg_Quad_deg, label_Max_IQ_Offset_dB, label_Max_Quad_deg;
    }
}
