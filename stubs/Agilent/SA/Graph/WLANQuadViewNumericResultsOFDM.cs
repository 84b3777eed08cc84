// Stand-in for the host's WLAN OFDM I/Q error quad view numeric results: its result fields, laid out by FieldMetricsDisplay in
// named lines (the average and maximum of each result with its unit, a failed limit's flag).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANQuadViewNumericResultsOFDM : FieldMetricsDisplay {
        public Label Avg_Avg_Power, Avg_Clock, Avg_Data_Evm, Avg_EVM, Avg_Freq, Avg_Gain_Imb, Avg_Gain_Imb_dB, Avg_IQ_Offset, Avg_Peak, Avg_Peak_Power, Avg_Pilot_Evm, Avg_Quad, Clock_label, Fail_Avg_EVM, Fail_Avg_IQ_Offset, Fail_Max_Clock, Fail_Max_Freq, Freq_label, IQ_Gain_label, IQ_Offset_Label, Max_Avg_Power, Max_Clock, Max_Data_Evm, Max_EVM, Max_Freq, Max_Gain_Imb, Max_Gain_Imb_dB, Max_IQ_Offset, Max_Peak, Max_Peak_Power, Max_Pilot_Evm, Max_Quad, Quad_Label, label_Avg_EVM_dB, label_Avg_IQ_Offset_dB, label_Avg_Quad_deg, label_Max_IQ_Offset_dB, label_Max_Quad_deg;

        public WLANQuadViewNumericResultsOFDM() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            Freq_label.Text = "Freq Error";
            Clock_label.Text = "Clock Error";
            IQ_Offset_Label.Text = "IQ Offset";
            IQ_Gain_label.Text = "Gain Imb";
            Quad_Label.Text = "Quad Error";
            label_Avg_EVM_dB.Text = label_Avg_IQ_Offset_dB.Text = label_Max_IQ_Offset_dB.Text = Avg_Gain_Imb_dB.Text = Max_Gain_Imb_dB.Text = "dB";
            label_Avg_Quad_deg.Text = label_Max_Quad_deg.Text = "deg";
            Label average = Name("Average"), maximum = Name("Maximum");
            Row("", average, maximum);
            Row("RMS EVM", Avg_EVM, label_Avg_EVM_dB, Max_EVM, Fail_Avg_EVM);
            Row("Peak EVM", Avg_Peak, Max_Peak);
            Row("Pilot EVM", Avg_Pilot_Evm, Max_Pilot_Evm);
            Row("Data EVM", Avg_Data_Evm, Max_Data_Evm);
            Row(Freq_label, Avg_Freq, Max_Freq, Fail_Max_Freq);
            Row(Clock_label, Avg_Clock, Max_Clock, Fail_Max_Clock);
            Row(IQ_Offset_Label, Avg_IQ_Offset, label_Avg_IQ_Offset_dB, Max_IQ_Offset, label_Max_IQ_Offset_dB, Fail_Avg_IQ_Offset);
            Row(IQ_Gain_label, Avg_Gain_Imb, Avg_Gain_Imb_dB, Max_Gain_Imb, Max_Gain_Imb_dB);
            Row(Quad_Label, Avg_Quad, label_Avg_Quad_deg, Max_Quad, label_Max_Quad_deg);
            Row("Avg Power", Avg_Avg_Power, Max_Avg_Power);
            Row("Peak Power", Avg_Peak_Power, Max_Peak_Power);
            // A value with its unit beside it takes the width of one without.
            foreach (Label value in new[] { average, maximum, Max_EVM, Avg_Peak, Max_Peak, Avg_Pilot_Evm, Max_Pilot_Evm, Avg_Data_Evm, Max_Data_Evm, Avg_Freq, Max_Freq,
                Avg_Clock, Max_Clock, Avg_Avg_Power, Max_Avg_Power, Avg_Peak_Power, Max_Peak_Power })
                value.Width = 120;
            foreach (Label value in new[] { Avg_EVM, Avg_IQ_Offset, Max_IQ_Offset, Avg_Gain_Imb, Max_Gain_Imb, Avg_Quad, Max_Quad })
                value.Width = 74;
            foreach (Label unit in new[] { label_Avg_EVM_dB, label_Avg_IQ_Offset_dB, label_Max_IQ_Offset_dB, Avg_Gain_Imb_dB, Max_Gain_Imb_dB, label_Avg_Quad_deg, label_Max_Quad_deg })
                unit.Width = 40;
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_Max_Freq, Fail_Max_Clock, Fail_Avg_IQ_Offset }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
                fail.Width = 40;
            }
        }
    }
}
