// Stand-in for the host's digital TV spectral flatness metrics: its result fields, laid out by FieldMetricsDisplay in named lines
// (the maximum and minimum, each with its carrier and pass/fail mark).
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class DTVSpectralFlatnessMetric : FieldMetricsDisplay {
        public Label MaxFlatnessTest, MaxVal, Max_Position, MinFlatnessTest, MinVal, Min_Position;

        public DTVSpectralFlatnessMetric() {
            Row("Max", MaxVal, Max_Position, MaxFlatnessTest);
            Row("Min", MinVal, Min_Position, MinFlatnessTest);
            Max_Position.Width = Min_Position.Width = 160;
        }
    }
}
