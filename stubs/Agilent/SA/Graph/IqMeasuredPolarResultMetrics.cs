// Stand-in for the host's WiMAX OFDMA IQ polar metrics display: the result fields the presentation writes (RCE and
// EVM, pilot RCE, RSSI, frequency error, IQ offset, symbol clock error, sync correlation, time offset and their labels),
// laid out as FieldMetricsDisplay does.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqMeasuredPolarResultMetrics : FieldMetricsDisplay {
        public Label RmsRCE;
        public Label RmsEVM;
        public Label PkRCE;
        public Label PkEVM;
        public Label PkRCE_Position;
        public Label PilotRCE;
        public Label PilotEVM;
        public Label RSSI_Label;
        public Label RSSI;
        public Label FreqError;
        public Label IqOffset;
        public Label SymbClockErr;
        public Label SyncCorr;
        public Label TimeOffset;
        public Label PilotIndicator;
        public Label NonAvgTitle_Label;
        public Label RCE_Label;
        public Label PilotRCE_Label;
        public Label FreqError_Label;
        public Label IqOffset_Label;
        public Label SymbClockErr_Label;
        public Label SyncCorr_Label;
        public Label TimeOffset_Label;
    }
}
