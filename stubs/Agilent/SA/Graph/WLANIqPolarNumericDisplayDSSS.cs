// Stand-in for the host's WLAN DSSS polar view numeric results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class WLANIqPolarNumericDisplayDSSS : FieldMetricsDisplay {
        public Label AVG_1KChips, AVG_Avg_Power, AVG_EVM, AVG_Freq, AVG_Mag, AVG_Offset, AVG_PEAK, AVG_Peak_Power, AVG_Phase, Fail_Avg_1KChips, Fail_Avg_EVM, Fail_MAX_Freq, MAX_1KChips, MAX_Avg_Power, MAX_EVM, MAX_Freq, MAX_Mag, MAX_Offset, MAX_PEAK, MAX_Peak_Power, MAX_Phase;
    }
}
