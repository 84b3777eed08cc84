// Stand-in for the host's peak search handler: moves a marker ("MarkerXValue", 1-based marker or
// -1 for the selected one, "SelectedMarker") to the highest, lowest or next peak of its result trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class PeakSearchHandlerBase {
        private readonly MarkerDataHandlerTimeDomain _markers;
        private readonly IDataDictionary _data;

        public PeakSearchHandlerBase(MarkerDataHandlerTimeDomain markers, IDataDictionary data) {
            _markers = markers;
            _data = data;
        }

        private int Index(int marker) {
            if (marker < 1) marker = _data.SafeGet<IIntParameter>("SelectedMarker").Value;
            return marker - 1;
        }

        private double[] Trace(int index) {
            int trace = Convert.ToInt32(_markers.MarkerTraceDataArray[index].Value) - 1;
            var traces = _markers.ResultTraces;
            // The polar trace (0) goes by its points' magnitude.
            var polar = _markers as QpskEvm.MarkerDataHandlerQpskEvm;
            if (trace == -1 && polar != null) return polar.PolarMagnitudes();
            return trace >= 0 && trace < traces.Length ? traces[trace].Value.ToDoubleArray() : new double[0];
        }

        private int XIndex(int index) {
            return _markers.XStep == 0 ? 0 : (int)Math.Round((_markers.GetMarkerAbsXPosition(index) - _markers.XStart) / _markers.XStep);
        }

        private void MoveTo(int index, int xIndex) {
            if (xIndex < 0) return;
            _markers.MarkerStateDataArray[index].Value = true;
            _markers.MarkerXDataArray[index].Value = _markers.MarkerAbsXFromXIndex(index, xIndex);
            _markers.GetMarkerAbsYPosition(index);
        }

        private void Search(int marker, Func<double[], int, int, bool> fits, bool highest) {
            int index = Index(marker);
            double[] v = Trace(index);
            int at = XIndex(index), best = -1;
            for (int i = 0; i < v.Length; i++)
                if (fits(v, i, at) && (best < 0 || (highest ? v[i] > v[best] : v[i] < v[best]))) best = i;
            MoveTo(index, best);
        }

        // On the polar trace the next lower (higher) point is the next by magnitude, wherever it lies.
        private bool IsPolar(int index) {
            return Convert.ToInt32(_markers.MarkerTraceDataArray[index].Value) == 0 && _markers is QpskEvm.MarkerDataHandlerQpskEvm;
        }

        private static bool IsPeak(double[] v, int i) {
            return (i == 0 || v[i] >= v[i - 1]) && (i == v.Length - 1 || v[i] >= v[i + 1]);
        }

        public void SearchMax(int marker) { Search(marker, (v, i, at) => true, true); }
        public void SearchMin(int marker) { Search(marker, (v, i, at) => true, false); }
        public void SearchNextLower(int marker) {
            int index = Index(marker); double[] v = Trace(index); int at = XIndex(index);
            double level = at >= 0 && at < v.Length ? v[at] : double.MaxValue;
            bool anyPoint = IsPolar(index);
            Search(marker, (w, i, a) => (anyPoint || IsPeak(w, i)) && w[i] < level, true);
        }
        public void SearchNextHigher(int marker) {
            int index = Index(marker); double[] v = Trace(index); int at = XIndex(index);
            double level = at >= 0 && at < v.Length ? v[at] : double.MinValue;
            bool anyPoint = IsPolar(index);
            Search(marker, (w, i, a) => (anyPoint || IsPeak(w, i)) && w[i] > level, false);
        }
        public void SearchNextLeft(int marker) {
            int index = Index(marker); double[] v = Trace(index);
            for (int i = XIndex(index) - 1; i >= 0; i--) if (IsPeak(v, i)) { MoveTo(index, i); return; }
        }
        public void SearchNextRight(int marker) {
            int index = Index(marker); double[] v = Trace(index);
            for (int i = Math.Max(0, XIndex(index) + 1); i < v.Length; i++) if (IsPeak(v, i)) { MoveTo(index, i); return; }
        }
        /// <summary>Marker goes to the highest value, its reference marker to the lowest.</summary>
        public void SearchPeakToPeak(int marker) {
            SearchMax(marker);
            int index = Index(marker);
            SearchMin(_markers.GetMarkerReference(index));
        }
    }
}
