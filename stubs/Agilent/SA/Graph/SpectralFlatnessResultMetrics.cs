// Stand-in for the host's WiMAX OFDMA spectral flatness metrics display: the result fields the presentation writes
// (absolute and differential flatness extremes, their positions, distances to the limits and pass/fail marks, the
// mean power and IQ offset), laid out by FieldMetricsDisplay in named lines under the columns' headings.
using System.Linq;
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessResultMetrics : FieldMetricsDisplay {
        public Label AbsDeltaLim_Label;
        public Label DiffDeltaLim_Label;
        public Label MeanPowerBand;
        public Label AbsMax_dBm;
        public Label AbsMax_dBc;
        public Label AbsMaxDeltaLim;
        public Label AbsMaxPos;
        public Label AbsMin_dBm;
        public Label AbsMin_dBc;
        public Label AbsMinDeltaLim;
        public Label AbsMinPos;
        public Label DiffMax_dB;
        public Label DiffMaxDeltaLim;
        public Label DiffMaxPos;
        public Label DiffMin_dB;
        public Label DiffMinDeltaLim;
        public Label DiffMinPos;
        public Label IqOffset;
        public Label IqOffsetTest;
        public Label AbsMaxTest;
        public Label AbsMinTest;
        public Label DiffMaxTest;
        public Label DiffMinTest;

        public SpectralFlatnessResultMetrics() {
            Row("Mean Power / BW", MeanPowerBand);
            Row("Abs Flatness", Heads("dBm", "dBc").Concat(new Control[] { AbsDeltaLim_Label }).Concat(Heads("Position")).ToArray());
            Row("Max", AbsMax_dBm, AbsMax_dBc, AbsMaxDeltaLim, AbsMaxPos, AbsMaxTest);
            Row("Min", AbsMin_dBm, AbsMin_dBc, AbsMinDeltaLim, AbsMinPos, AbsMinTest);
            Row("Diff Flatness", Heads("dB", "").Concat(new Control[] { DiffDeltaLim_Label }).Concat(Heads("Position")).ToArray());
            Row("Max", DiffMax_dB, new Label { Height = 18 }, DiffMaxDeltaLim, DiffMaxPos, DiffMaxTest);
            Row("Min", DiffMin_dB, new Label { Height = 18 }, DiffMinDeltaLim, DiffMinPos, DiffMinTest);
            Row("IQ Offset", IqOffset, IqOffsetTest);
        }

        private Control[] Heads(params string[] texts) {
            return texts.Select(t => (Control)new Label { Text = t, ForeColor = MetricsTextColor, Height = 18 }).ToArray();
        }
    }
}
