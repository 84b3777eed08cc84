// Stand-in for the host's digital TV spectral flatness metrics: its result fields, laid out by FieldMetricsDisplay.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVSpectralFlatnessMetric : FieldMetricsDisplay {
        public Label MaxFlatnessTest, MaxVal, Max_Position, MinFlatnessTest, MinVal, Min_Position;
    }
}
