// Stand-in for the host's WLAN OFDM numeric results: its result fields, laid out by FieldMetricsDisplay in named lines (the
// average, maximum and limit of each result, a failed limit's flag; the percent EVMs on the line under their dB ones).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANNumericResultsOFDM : FieldMetricsDisplay {
        public Label Avg_Avg_Burst_Pwr, Avg_Clock, Avg_Data_EVM, Avg_Data_EVM_Pct, Avg_EVM, Avg_EVM_Pct, Avg_Freq, Avg_Gain_Imb, Avg_IQ_Offset, Avg_IQ_Time_Skew, Avg_PAR, Avg_Peak_Burst_Pwr, Avg_Peak_EVM, Avg_Peak_EVM_Pct, Avg_Pilot_EVM, Avg_Pilot_EVM_Pct, Avg_Quad, Bit_Rate, Bit_Rate_Unit, Fail_Avg_EVM, Fail_Avg_IQ_Offset, Fail_Max_Clock, Fail_Max_Freq, Label_CPE, Label_UnusedToneError, Label_UnusedToneError_Max_At, Label_UnusedToneError_Max_Ru, Label_UnusedToneError_Max_Sym, Limit_CPE_Max, Limit_Clock, Limit_EVM, Limit_Freq, Limit_IQ_Offset, Limit_UnusedToneError_Max, Max_Avg_Burst_Pwr, Max_Clock, Max_Data_EVM, Max_Data_EVM_Pct, Max_EVM, Max_EVM_Pct, Max_Freq, Max_Gain_Imb, Max_IQ_Offset, Max_IQ_Time_Skew, Max_PAR, Max_Peak_Burst_Pwr, Max_Peak_EVM, Max_Peak_EVM_Index, Max_Peak_EVM_Pct, Max_Pilot_EVM, Max_Pilot_EVM_Pct, Max_Quad, Modulation_Format, Unit_CPE_Avg_PcntRMS, Unit_CPE_Max_PcntRMS, Unit_UnusedToneError_Avg_dB, Unit_UnusedToneError_Max_dB, Value_CPE_Avg, Value_CPE_Max, Value_UnusedToneError_Avg, Value_UnusedToneError_Max, Value_UnusedToneError_Max_RuIdx, Value_UnusedToneError_Max_SymIdx;

        public WLANNumericResultsOFDM() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_Max_Freq, Fail_Max_Clock, Fail_Avg_IQ_Offset }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
            }
            Label_CPE.Text = "CPE";
            Label_UnusedToneError.Text = "Unused Tone";
            Label_UnusedToneError_Max_At.Text = "  max at";
            Label_UnusedToneError_Max_Sym.Text = "symbol";
            Label_UnusedToneError_Max_Ru.Text = "RU";
            Unit_CPE_Avg_PcntRMS.Text = Unit_CPE_Max_PcntRMS.Text = "%rms";
            Unit_UnusedToneError_Avg_dB.Text = Unit_UnusedToneError_Max_dB.Text = "dB";
            // The presentation writes no text here and reads no limit for these two results (the unused tone limits it reads
            // are per resource unit, for the Unused Tone Error view): they read as no value.
            Limit_CPE_Max.Text = Limit_UnusedToneError_Max.Text = "---";
            Row("", Name("Average"), Name("Maximum"), Name("Limit"));
            Row("RMS EVM", Avg_EVM, Max_EVM, Limit_EVM, Fail_Avg_EVM);
            Row("  (%)", Avg_EVM_Pct, Max_EVM_Pct);
            Row("Peak EVM", Avg_Peak_EVM, Max_Peak_EVM);
            Row("  (%)", Avg_Peak_EVM_Pct, Max_Peak_EVM_Pct);
            Row("  at symbol", Name(""), Max_Peak_EVM_Index);
            Row("Pilot EVM", Avg_Pilot_EVM, Max_Pilot_EVM);
            Row("  (%)", Avg_Pilot_EVM_Pct, Max_Pilot_EVM_Pct);
            Row("Data EVM", Avg_Data_EVM, Max_Data_EVM);
            Row("  (%)", Avg_Data_EVM_Pct, Max_Data_EVM_Pct);
            Row("Freq Error", Avg_Freq, Max_Freq, Limit_Freq, Fail_Max_Freq);
            Row("Clock Error", Avg_Clock, Max_Clock, Limit_Clock, Fail_Max_Clock);
            Row("IQ Offset", Avg_IQ_Offset, Max_IQ_Offset, Limit_IQ_Offset, Fail_Avg_IQ_Offset);
            Row("Gain Imb", Avg_Gain_Imb, Max_Gain_Imb);
            Row("Quad Error", Avg_Quad, Max_Quad);
            Row("Avg Power", Avg_Avg_Burst_Pwr, Max_Avg_Burst_Pwr);
            Row("Peak Power", Avg_Peak_Burst_Pwr, Max_Peak_Burst_Pwr);
            Row("PAR", Avg_PAR, Max_PAR);
            Row("IQ Skew", Avg_IQ_Time_Skew, Max_IQ_Time_Skew);
            Row(Label_CPE, Value_CPE_Avg, Unit_CPE_Avg_PcntRMS, Value_CPE_Max, Unit_CPE_Max_PcntRMS, Limit_CPE_Max);
            Row(Label_UnusedToneError, Value_UnusedToneError_Avg, Unit_UnusedToneError_Avg_dB, Value_UnusedToneError_Max, Unit_UnusedToneError_Max_dB, Limit_UnusedToneError_Max);
            Row(Label_UnusedToneError_Max_At, Label_UnusedToneError_Max_Sym, Value_UnusedToneError_Max_SymIdx, Label_UnusedToneError_Max_Ru, Value_UnusedToneError_Max_RuIdx);
            Row("Modulation", Modulation_Format);
            Row("Bit Rate", Bit_Rate, Bit_Rate_Unit);
            // A value and its unit (or a caption and its index) share a column.
            foreach (Label pair in new[] { Value_CPE_Avg, Unit_CPE_Avg_PcntRMS, Value_CPE_Max, Unit_CPE_Max_PcntRMS, Value_UnusedToneError_Avg, Unit_UnusedToneError_Avg_dB,
                Value_UnusedToneError_Max, Unit_UnusedToneError_Max_dB, Label_UnusedToneError_Max_Sym, Value_UnusedToneError_Max_SymIdx, Label_UnusedToneError_Max_Ru, Value_UnusedToneError_Max_RuIdx,
                Bit_Rate, Bit_Rate_Unit })
                pair.Width = 52;
        }
    }
}
