// Stand-in for the host's spectrum marker data handler: markers on a swept trace, x in Hz, y the trace's
// value at the nearest point; a peak search moves a marker to the trace's highest point.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandlerSpectrum : MarkerDataHandlerBase {
        private readonly Func<int, double[]> _trace;
        private readonly Func<double> _start, _stop;

        /// <summary>trace gives the values of a trace (from 1); start and stop its x range in Hz.</summary>
        public MarkerDataHandlerSpectrum(int markerCount, IDataDictionary data, Func<int, double[]> trace, Func<double> start, Func<double> stop)
            : base(markerCount, data) {
            _trace = trace;
            _start = start;
            _stop = stop;
        }

        private double[] TraceOf(int index) {
            IEnumParameterArray traces = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            return _trace(traces == null ? 1 : Convert.ToInt32(traces[index].Value));
        }

        private int PointOf(double[] trace, double x) {
            double span = _stop() - _start();
            int i = span == 0 ? 0 : (int)Math.Round((x - _start()) / span * (trace.Length - 1));
            return Math.Max(0, Math.Min(trace.Length - 1, i));
        }

        public override double GetMarkerAbsYPosition(int index) {
            double[] trace = TraceOf(index);
            return trace.Length == 0 ? double.NaN : trace[PointOf(trace, GetMarkerAbsXPosition(index))];
        }

        /// <summary>Peak search: marker (from 1) to the highest point of its trace, turned on.</summary>
        public override void MaxSearch(int marker) {
            double[] trace = TraceOf(marker - 1);
            if (trace.Length == 0) return;
            int peak = 0;
            for (int i = 1; i < trace.Length; i++)
                if (trace[i] > trace[peak]) peak = i;
            MarkerStateDataArray[marker - 1].Value = true;
            MarkerXDataArray[marker - 1].Value = _start() + (_stop() - _start()) * peak / Math.Max(1, trace.Length - 1);
            MarkerYDataArray[marker - 1].Value = trace[peak];
        }
    }
}
