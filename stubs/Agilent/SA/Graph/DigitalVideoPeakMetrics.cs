// Stand-in for the host's digital video peak and RMS error results: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalVideoPeakMetrics : FieldMetricsDisplay {
        public Label AIrms, AIrmsdB, CSrms, EVMpeak, EVMrms, MERpeak, MERrms, PJrms, QErms, SNRrms;
        public Panel m_Border;
    }
}
