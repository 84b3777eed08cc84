// Stand-in for the host's spectrum graph with meters (the IF monitor's): the scan spectrum graph
// across the span with the marker readout.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectrumGraphwithMeters : FreqScanSpectrum {
        public SpectrumGraphwithMeters(IDataDictionary data) : base(null) {
            Data = data;
        }

        public IDataDictionary Data { get; private set; }
        public MarkerReadOut MarkerReadOut { get; } = new MarkerReadOut();

        /// <summary>The meters drawn wide, their RBW and whether the RBW band is marked on the spectrum (kept).</summary>
        public bool ExpandMeter { get; set; }
        public double MetersRBW { get; set; }
        public bool MetersRBWLine { get; set; }
        public bool BarGraphVisible { get; set; }
        public TextDisplay ResBWText { get; } = new TextDisplay("Res BW ", "Hz");
        public TextDisplay CenterFreqText { get; } = new TextDisplay("Center ", "Hz");
        public TextDisplay SpanText { get; } = new TextDisplay("Span ", "Hz");
        public Agilent.SA.Spectrum.PeakExcursionDisplay PeakExcDisplay { get; } = new Agilent.SA.Spectrum.PeakExcursionDisplay();
        /// <summary>Set when the annotation is to be drawn again; the next paint draws it.</summary>
        public new bool RefreshAnnotation { get { return _refreshAnnotation; } set { _refreshAnnotation = value; if (value) RequestRedraw(); } }
        private bool _refreshAnnotation;

        /// <summary>Draws the background (grid and annotation) again.</summary>
        public void CallOnDrawAfterBackground() {
            RequestRedraw();
        }
    }
}
