// Stand-in for the host's digital video peak and RMS error results: its result fields, laid out by FieldMetricsDisplay in
// named lines.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoPeakMetrics : FieldMetricsDisplay {
        public Label AIrms, AIrmsdB, CSrms, EVMpeak, EVMrms, MERpeak, MERrms, PJrms, QErms, SNRrms;
        public Panel m_Border;

        public DigitalVideoPeakMetrics() {
            Row("", new Label { Text = "rms", ForeColor = MetricsTextColor }, new Label { Text = "peak", ForeColor = MetricsTextColor });
            Row("MER:", MERrms, MERpeak);
            Row("EVM:", EVMrms, EVMpeak);
            Row("SNR:", SNRrms);
            Row("Phase Jitter:", PJrms);
            Row("Quad Err:", QErms);
            Row("Amp Imb:", AIrms);
            Row("Amp Imb (dB):", AIrmsdB);
            Row("Carrier Suppr:", CSrms);
        }
    }
}
