// Stand-in for the host's WLAN DSSS numeric results: its result fields, laid out by FieldMetricsDisplay in named lines (the
// average, maximum (the carrier suppression's minimum) and limit of each result, a failed limit's flag).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANNumericResultsDSSS : FieldMetricsDisplay {
        public Label Avg_Avg_Burst_Pwr, Avg_Carr_Suppress, Avg_Clock, Avg_EVM, Avg_Freq, Avg_Gain_Imb, Avg_IQ_Offset, Avg_Kchips_EVM, Avg_PAR, Avg_Peak_Burst_Pwr, Avg_Peak_EVM, Avg_Peak_Mag_Err, Avg_Peak_Phase_Err, Avg_Quad, Avg_RMS_Mag_Err, Avg_RMS_Phase_Err, Bit_Rate, Fail_Avg_Carr_Suppress, Fail_Avg_EVM, Fail_Avg_Kchips_EVM, Fail_Max_Clock, Fail_Max_Freq, Limit_Carr_Suppress, Limit_Clock, Limit_EVM, Limit_Freq, Limit_Kchips_EVM, Max_Avg_Burst_Pwr, Max_Clock, Max_EVM, Max_Freq, Max_Gain_Imb, Max_IQ_Offset, Max_Kchips_EVM, Max_PAR, Max_Peak_Burst_Pwr, Max_Peak_EVM, Max_Peak_EVM_Index, Max_Peak_Mag_Err, Max_Peak_Mag_Err_Index, Max_Peak_Phase_Err, Max_Peak_Phase_Err_Index, Max_Quad, Max_RMS_Mag_Err, Max_RMS_Phase_Err, Min_Carrier_Suppress, Modulation_Format;

        public WLANNumericResultsDSSS() {
            Label Name(string text) => new Label { Text = text, ForeColor = MetricsTextColor };
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_Max_Freq, Fail_Max_Clock, Fail_Avg_Kchips_EVM, Fail_Avg_Carr_Suppress }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
            }
            Row("", Name("Average"), Name("Maximum"), Name("Limit"));
            Row("RMS EVM", Avg_EVM, Max_EVM, Limit_EVM, Fail_Avg_EVM);
            Row("Peak EVM", Avg_Peak_EVM, Max_Peak_EVM);
            Row("  at chip", Name(""), Max_Peak_EVM_Index);
            Row("Freq Error", Avg_Freq, Max_Freq, Limit_Freq, Fail_Max_Freq);
            Row("Clock Error", Avg_Clock, Max_Clock, Limit_Clock, Fail_Max_Clock);
            Row("IQ Offset", Avg_IQ_Offset, Max_IQ_Offset);
            Row("Gain Imb", Avg_Gain_Imb, Max_Gain_Imb);
            Row("Quad Error", Avg_Quad, Max_Quad);
            Row("1K Chip EVM", Avg_Kchips_EVM, Max_Kchips_EVM, Limit_Kchips_EVM, Fail_Avg_Kchips_EVM);
            Row("Mag Error", Avg_RMS_Mag_Err, Max_RMS_Mag_Err);
            Row("Peak Mag Err", Avg_Peak_Mag_Err, Max_Peak_Mag_Err);
            Row("  at chip", Name(""), Max_Peak_Mag_Err_Index);
            Row("Phase Error", Avg_RMS_Phase_Err, Max_RMS_Phase_Err);
            Row("Peak Phase Err", Avg_Peak_Phase_Err, Max_Peak_Phase_Err);
            Row("  at chip", Name(""), Max_Peak_Phase_Err_Index);
            Row("Carr Supp (min)", Avg_Carr_Suppress, Min_Carrier_Suppress, Limit_Carr_Suppress, Fail_Avg_Carr_Suppress);
            Row("Avg Power", Avg_Avg_Burst_Pwr, Max_Avg_Burst_Pwr);
            Row("Peak Power", Avg_Peak_Burst_Pwr, Max_Peak_Burst_Pwr);
            Row("PAR", Avg_PAR, Max_PAR);
            Row("Modulation", Modulation_Format);
            Row("Bit Rate", Bit_Rate);
        }
    }
}
