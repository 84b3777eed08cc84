// Stand-in for the host's GMSK phase and frequency error marker data: the markers' positions on the measured traces
// (symbols on the phase error and I/Q traces, seconds on the envelope) and the values there.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.GmskPfer {
    public class PferMarkerDataHandler : MarkerDataHandlerBase {
        private readonly PferResultsGen _results;

        public PferMarkerDataHandler(IDataDictionary data, PferResultsGen results) : base(PferParameters.Markers, data) {
            _results = results;
        }

        private MarkerTrace TraceOf(int index) {
            return (MarkerTrace)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
        }

        /// <summary>The 1-based selected marker, a number both a graph (unsigned) and an index (less one) take.</summary>
        public ushort GetSelectedMarker() { return (ushort)m_data.SafeGet<IIntParameter>("SelectedMarker").Value; }

        public double GetMarkerSymbolIndex(int index) { return MarkerXDataArray[index].Value; }

        public double GetMarkerXIndex(int index) { return _results.IndexOf(TraceOf(index), MarkerXDataArray[index].Value); }

        public int GetTraceLength(MarkerTrace trace) { return _results.Trace(trace).Length; }

        public double GetMarkerComplexReal(int index) { return Complex(index, 0); }

        public double GetMarkerComplexImag(int index) { return Complex(index, 1); }

        private double Complex(int index, int part) {
            double[] polar = _results.Trace(MarkerTrace.IqPolar);
            int k = _results.IndexOf(MarkerTrace.IqPolar, MarkerXDataArray[index].Value);
            return polar.Length == 0 ? 0 : polar[2 * k + part];
        }

        /// <summary>The value of the marker's trace where the marker is.</summary>
        public double GetAnnotationYValue(int index) {
            MarkerTrace trace = TraceOf(index);
            double[] values = _results.Trace(trace == MarkerTrace.IqPolar ? MarkerTrace.Phase : trace);
            return values.Length == 0 ? double.NaN : values[(int)GetMarkerXIndex(index)];
        }

        /// <summary>A delta marker has a value when its reference marker is on.</summary>
        public bool IsDeltaMarkerValid(int index, int refIndex) {
            return refIndex >= 0 && refIndex < MarkerCount && MarkerStateDataArray[index].Value && MarkerStateDataArray[refIndex].Value;
        }

        public void MarkerAllOff() {
            for (int i = 0; i < MarkerCount; i++) MarkerStateDataArray[i].Value = false;
        }

        /// <summary>Peak search: the marker (numbered from 1, as the selected marker) to its trace's highest point.</summary>
        public void OnMarkerMax(int marker) { MoveToExtreme(marker - 1, 1); }

        /// <summary>The marker (numbered from 1) to its trace's lowest point.</summary>
        public void OnMarkerMin(int marker) { MoveToExtreme(marker - 1, -1); }

        private void MoveToExtreme(int index, int sign) {
            MarkerTrace trace = TraceOf(index) == MarkerTrace.IqPolar ? MarkerTrace.Phase : TraceOf(index);
            double[] values = _results.Trace(trace);
            if (values.Length == 0 || index < 0 || index >= MarkerCount) return;
            int best = 0;
            for (int k = 1; k < values.Length; k++)
                if (sign * values[k] > sign * values[best]) best = k;
            MarkerXDataArray[index].Value = _results.XOf(trace, best);
        }
    }
}
