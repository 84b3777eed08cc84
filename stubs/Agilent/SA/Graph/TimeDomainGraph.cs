// Stand-in for the host's time-domain graph: a DisplayBase whose x axis is time, a trace given its points' times
// (a strip from its end or a run from its beginning) drawn at them; derived graphs
// write their marker readout in UpdateMarkerText, called at each paint (a result display's first line in
// seconds is given the selected marker's time first, a delta marker's from its reference).
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class TimeDomainGraph : Xsa.Presentation.DrawEngineBase.GTCDrawEngineAdapter {
        /// <summary>Whether long traces are decimated to the screen; kept as set.</summary>
        public bool AutoDecimationOn { get; set; }
        public TimeDomainGraph() : base(6) {
            Name = "TimeDomainGraph";
            XUnit = "s";
            PointsAtX = true;
        }

        /// <summary>The time axis from start to stop: its end texts hold its ends, in its unit.</summary>
        public override void SetUpXRange(double start, double stop) {
            base.SetUpXRange(start, stop);
            XLeftText.Value = start;
            XRightText.Value = stop;
            XLeftText.UnitOf = XRightText.UnitOf = () => XUnit;
        }

        /// <summary>A time-domain graph of the given traces, with or without the draw engine's twelve markers.</summary>
        protected TimeDomainGraph(int numTraces, bool markers) : base(numTraces, markers) {
            XUnit = "s";
            PointsAtX = true;
        }

        /// <summary>Per trace: the trace (index) drawn as its upper limit, -1 for none.</summary>
        public class TraceSettings {
            public int AltLimitTraceUpper = -1;
        }

        private readonly System.Collections.Generic.List<TraceSettings> _cdata = new System.Collections.Generic.List<TraceSettings>();

        public TraceSettings[] CData {
            get {
                while (_cdata.Count < NumTraces)
                    _cdata.Add(new TraceSettings());
                return _cdata.ToArray();
            }
        }

        protected virtual void UpdateMarkerText(System.Drawing.Graphics g) {
        }

        /// <summary>An Inactive marker (the disturbance analyzer's marker that is off) is not drawn.</summary>
        protected override bool IsMarkerShown(GraphMarker marker) {
            return base.IsMarkerShown(marker) && marker.Mode != MarkerMode.Inactive;
        }

        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e) {
            base.OnDrawAfterData(e);
            if (Markers.Count > 0 && SelectedMarker > 0 && SelectedMarker <= Markers.Count) {
                GraphMarker m = Markers[SelectedMarker - 1];
                Agilent.SA.Spectrum.ResultDisplay.ShowMarkerX(MarkerReadOut.FirstLineText, m,
                    m.RefNumber >= 1 && m.RefNumber <= Markers.Count && m.RefNumber != SelectedMarker ? Markers[m.RefNumber - 1] : null);
                UpdateMarkerText(e.Graphics);
            }
        }
    }
}
