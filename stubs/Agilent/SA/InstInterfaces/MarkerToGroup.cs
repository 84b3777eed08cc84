// Stand-in for the host's marker-to group: marker to center, step, start, stop, reference level and zoom center.
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.InstInterfaces {
    public class MarkerToGroup {
        private readonly IDataDictionary _data;
        private readonly MarkerGroup _markers;
        private readonly GPSA.GpsaEngine _engine;

        public MarkerToGroup(IDataDictionary data, MarkerGroup markers, GPSA.GpsaEngine engine) {
            _data = data;
            _markers = markers;
            _engine = engine;
        }

        /// <summary>False while a function can't be used (zero span, or a delta function without a delta marker).</summary>
        public bool MarkerToCenterEnabled { get; private set; } = true;
        public bool DeltaFunctionsEnabled { get; private set; }

        public void AffirmMarkerOn(int marker) { _markers.AffirmOn(marker); }

        public void MkrToCF(int marker) { MkrToCF(marker, "Center Frequency UI"); }

        public void MkrToCF(int marker, string centerName) { SetFreq(centerName, X(marker)); }

        // The step is the marker's readout: a delta marker's distance from its reference.
        public void MkrToCFStep(int marker) {
            AffirmMarkerOn(marker);
            SetFreq("Center Frequency Step", _markers.MarkerXPos[marker - 1].Value);
        }

        public void MkrToStart(int marker) { SetFreq("Start Frequency UI", X(marker)); }

        public void MkrToStop(int marker) { SetFreq("Stop Frequency UI", X(marker)); }

        public void MkrToZoomCF(int marker) { SetFreq("TraceZoomCF", X(marker)); }

        public void MkrToRefLvl(int marker) {
            AffirmMarkerOn(marker);
            IAmplitudeParameter refLevel = _data["ReferenceLevel"] as IAmplitudeParameter;
            double y = _engine.YAt(_markers.MarkerTrace[marker - 1].Value, _markers.AbsoluteX(marker));
            if (refLevel != null && !double.IsNaN(y)) refLevel.Value = y;
        }

        // The delta between the marker and its reference becomes the span or the center.
        public void MkrDeltaToSpan(int marker) { SetFreq("Span", System.Math.Abs(Delta(marker))); }

        public void MkrDeltaToCF(int marker) { SetFreq("Center Frequency UI", Delta(marker)); }

        public void UpdateEnabled(bool zeroSpan, bool selectedMarkerIsDelta) {
            MarkerToCenterEnabled = !zeroSpan;
            DeltaFunctionsEnabled = !zeroSpan && selectedMarkerIsDelta;
        }

        private double X(int marker) {
            AffirmMarkerOn(marker);
            return _markers.AbsoluteX(marker);
        }

        private double Delta(int marker) {
            int reference = _markers.RefMarker[marker - 1].Value;
            return X(marker) - _markers.AbsoluteX(reference);
        }

        private void SetFreq(string name, double value) {
            IFrequencyParameter p = _data[name] as IFrequencyParameter;
            if (p != null) p.Value = value;
        }
    }
}
