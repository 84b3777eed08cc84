// Stand-in for the host's DTMB spectral flatness metrics: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTMBSpectralFlatnessMetric : FieldMetricsDisplay {
        public Label MaxFlatnessTest, MaxVal, Max_Position, MinFlatnessTest, MinVal, Min_Position;
    }
}
