// Stand-in for the host's WLAN DSSS polar view numeric results: its result fields, laid out by FieldMetricsDisplay in named
// lines (the average and maximum of each result, a failed limit's flag).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANIqPolarNumericDisplayDSSS : FieldMetricsDisplay {
        public Label AVG_1KChips, AVG_Avg_Power, AVG_EVM, AVG_Freq, AVG_Mag, AVG_Offset, AVG_PEAK, AVG_Peak_Power, AVG_Phase, Fail_Avg_1KChips, Fail_Avg_EVM, Fail_MAX_Freq, MAX_1KChips, MAX_Avg_Power, MAX_EVM, MAX_Freq, MAX_Mag, MAX_Offset, MAX_PEAK, MAX_Peak_Power, MAX_Phase;

        public WLANIqPolarNumericDisplayDSSS() {
            foreach (Label fail in new[] { Fail_Avg_EVM, Fail_MAX_Freq, Fail_Avg_1KChips }) {
                fail.Text = "Fail";
                fail.ForeColor = MetricsRedColor;
            }
            Row("", new Label { Text = "Average", ForeColor = MetricsTextColor }, new Label { Text = "Maximum", ForeColor = MetricsTextColor });
            Row("RMS EVM", AVG_EVM, MAX_EVM, Fail_Avg_EVM);
            Row("Peak EVM", AVG_PEAK, MAX_PEAK);
            Row("Freq Error", AVG_Freq, MAX_Freq, Fail_MAX_Freq);
            Row("1K Chip EVM", AVG_1KChips, MAX_1KChips, Fail_Avg_1KChips);
            Row("Mag Error", AVG_Mag, MAX_Mag);
            Row("Phase Error", AVG_Phase, MAX_Phase);
            Row("IQ Offset", AVG_Offset, MAX_Offset);
            Row("Avg Power", AVG_Avg_Power, MAX_Avg_Power);
            Row("Peak Power", AVG_Peak_Power, MAX_Peak_Power);
        }
    }
}
