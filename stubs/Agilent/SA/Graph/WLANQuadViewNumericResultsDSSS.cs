// Stand-in for the host's WLAN DSSS quad view numeric results: its result fields, laid out by FieldMetricsDisplay.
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
    }
}
