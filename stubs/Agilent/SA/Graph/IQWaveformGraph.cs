// Stand-in for the host's I/Q waveform graph: the time-domain graph with the I and Q traces and their marker values.
using System.Globalization;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IQWaveformGraph : IQWaveformOrgGraph {
        public string IString { get; set; }
        public string QString { get; set; }
        public string IFBWValueText { get; set; }
        public string CaptureTimeValueText { get; set; }
        public string PreFFTBWValueText { get; set; }
        public double TimePerSampleText { get; set; }

        /// <summary>Sets the graph up for a waveform: two traces (I and Q) in volts.</summary>
        public void ConfigForWaveform() {
            NumTraces = 2;
            YUnit = "V";
            XUnit = "s";
        }

        // A marker stands on the I/Q graph once the screen puts it on the I or Q trace (an envelope marker has none here).
        protected override bool IsMarkerShown(GraphMarker marker) {
            return base.IsMarkerShown(marker) && marker.TraceData != null;
        }

        // Volts are written with their prefix (mV, uV): a capture's I and Q are often far below a volt.
        protected override string FormatY(double y, string unit) {
            if (YUnit != "V")
                return base.FormatY(y, unit);
            return Keysight.SA.Data.UnitFormat.FormatWith("{0:A3}V", y);
        }

        protected override string Annotation() {
            // The complex spectrum's I/Q window names its pre-FFT bandwidth and capture time instead.
            if (PreFFTBWValueText != null)
                return "Pre-FFT BW " + PreFFTBWValueText + "  Capture " + CaptureTimeValueText + "  I " + IString + "  Q " + QString;
            return string.Format(CultureInfo.InvariantCulture, "IF BW {0}  {1}  Samples {2}  {3} s/pt  I {4}  Q {5}",
                IFBWValueText, IFFilterTypeText, NumOfSamplesText, TimePerSampleText, IString, QString);
        }
    }
}
