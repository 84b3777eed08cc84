// Stand-in for the host's WiMAX OFDMA IQ polar metrics display: the result fields the presentation writes (RCE and
// EVM, pilot RCE, RSSI, frequency error, IQ offset, symbol clock error, sync correlation, time offset and their labels),
// laid out by FieldMetricsDisplay in named lines (RCE in dB beside EVM in %; the names the presentation only colours).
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

        public IqMeasuredPolarResultMetrics() {
            NonAvgTitle_Label.Text = "Non-Averaged";
            RCE_Label.Text = "RMS RCE";
            PilotRCE_Label.Text = "Pilot RCE";
            RSSI_Label.Text = "RSSI";
            FreqError_Label.Text = "Freq Error";
            IqOffset_Label.Text = "IQ Offset";
            SymbClockErr_Label.Text = "Symb Clock Err";
            SyncCorr_Label.Text = "Sync Corr";
            TimeOffset_Label.Text = "Time Offset";
            Row(NonAvgTitle_Label, PilotIndicator);
            Row("", new Label { Text = "dB", ForeColor = MetricsTextColor, Height = 18 }, new Label { Text = "%", ForeColor = MetricsTextColor, Height = 18 });
            Row(RCE_Label, RmsRCE, RmsEVM);
            Row("Peak RCE", PkRCE, PkEVM, PkRCE_Position);
            Row(PilotRCE_Label, PilotRCE, PilotEVM);
            Row(RSSI_Label, RSSI);
            Row(FreqError_Label, FreqError);
            Row(IqOffset_Label, IqOffset);
            Row(SymbClockErr_Label, SymbClockErr);
            Row(SyncCorr_Label, SyncCorr);
            Row(TimeOffset_Label, TimeOffset);
        }
    }
}
