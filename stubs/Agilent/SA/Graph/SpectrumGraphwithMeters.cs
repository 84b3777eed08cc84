// Stand-in for the host's spectrum graph with meters (the IF monitor's): the scan spectrum graph
// across the span with the marker readout, room at its right for the meters while they show, and
// the meters' RBW lines.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class SpectrumGraphwithMeters : FreqScanSpectrum {
        public SpectrumGraphwithMeters(IDataDictionary data) : base(null) {
            Data = data;
            _marginRight = Graticule.XMarginRight;
        }

        public IDataDictionary Data { get; private set; }
        public MarkerReadOut MarkerReadOut { get; } = new MarkerReadOut();
        protected override TextDisplay MarkerLevelText { get { return MarkerReadOut.SecondLineText; } }

        /// <summary>The meters drawn wide, and whether they show: the plot area leaves room for them at its right.</summary>
        public bool ExpandMeter { get { return _expandMeter; } set { _expandMeter = value; PlaceMeters(); } }
        public bool BarGraphVisible { get { return _barGraphVisible; } set { _barGraphVisible = value; PlaceMeters(); } }
        private bool _expandMeter, _barGraphVisible;
        /// <summary>The meters' widths, as the result control sizes them.</summary>
        public const int MeterWidth = 293, ExpandedMeterWidth = 523;
        private readonly int _marginRight;

        private void PlaceMeters() {
            Graticule.XMarginRight = _barGraphVisible ? (_expandMeter ? ExpandedMeterWidth : MeterWidth) + 2 : _marginRight;
            RequestRedraw();
        }

        /// <summary>The meters' RBW, and whether lines at the meters' frequency (the centre) plus and minus half of it are drawn.</summary>
        public double MetersRBW { get; set; }
        public bool MetersRBWLine { get; set; }

        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (!MetersRBWLine)
                return;
            DrawFreqLine(e.Graphics, CenterFreqText.Value - MetersRBW / 2, System.Drawing.Color.Orange);
            DrawFreqLine(e.Graphics, CenterFreqText.Value + MetersRBW / 2, System.Drawing.Color.Orange);
        }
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
