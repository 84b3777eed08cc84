// Stand-in for the host's WLAN DSSS I/Q error quad view numeric results: its result fields, laid out by FieldMetricsDisplay
// in named lines (the average and maximum of each result, a failed limit's flag).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANQuadViewNumericResultsDSSS : FieldMetricsDisplay {
        public Label Avg_Avg_Power, Avg_Chips_EVM, Avg_EVM, Avg_Freq, Avg_IQ_Offset, Avg_Peak, Avg_Peak_Power, Avg_Rms_Mag_Err, Avg_Rms_Phase_Err, Fail_Avg_Chips_Evm, Fail_Avg_EVM, Fail_Max_Freq, Max_Avg_Power, Max_EVM, Max_Freq, Max_IQ_Offset, Max_Peak, Max_Peak_Power, Max_Rms_Mag_Err, Max_Rms_Phase_Err, Max_chips_EVM;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        /// <summary>Takes the dictionary the results are read from.</summary>
        public void InitializeParameters(Agilent.SA.InstInterfaces.IDataDictionary data) { m_data = data; }
        public void OnTraceDataUpdate(object sender, System.EventArgs e) { Invalidate(true); }
        public void OnRefresh(object sender, System.EventArgs e) { Invalidate(true); }

        public WLANQuadViewNumericResultsDSSS() {
            Row("", new Label { Text = "Average", ForeColor = MetricsTextColor }, new Label { Text = "Maximum", ForeColor = MetricsTextColor });
            Row("RMS EVM", Avg_EVM, Max_EVM, Fail_Avg_EVM);
            Row("Peak EVM", Avg_Peak, Max_Peak);
            Row("1K Chip EVM", Avg_Chips_EVM, Max_chips_EVM, Fail_Avg_Chips_Evm);
            Row("Mag Error", Avg_Rms_Mag_Err, Max_Rms_Mag_Err);
            Row("Phase Error", Avg_Rms_Phase_Err, Max_Rms_Phase_Err);
            Row("Freq Error", Avg_Freq, Max_Freq, Fail_Max_Freq);
            Row("IQ Offset", Avg_IQ_Offset, Max_IQ_Offset);
            Row("Avg Power", Avg_Avg_Power, Max_Avg_Power);
            Row("Peak Power", Avg_Peak_Power, Max_Peak_Power);
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_Max_Freq, Fail_Avg_Chips_Evm }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
                fail.Width = 40;
            }
        }
    }
}
