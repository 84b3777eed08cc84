// Stand-in for the host's frequency scan marker data: the markers of the measurement's dictionary on
// the scan traces; peak, minimum and next-peak searches move the selected marker along its trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanMarkerDataHandler : MarkerDataHandler {
        private readonly Func<int, double, double> _valueAt;

        public FreqScanMarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(data, traceValueAt) {
            _valueAt = traceValueAt;
            _data = data;
        }

        private readonly IDataDictionary _data;

        /// <summary>The trace (0-based) a marker trace setting names: Trace1 (or TRACE_1, T1, ...) is 0.</summary>
        public static int TraceIndex(object trace) {
            int v = Convert.ToInt32(trace);
            if (!Enum.IsDefined(typeof(MarkerTraceEnum), v)) return v;
            string name = ((MarkerTraceEnum)v).ToString();
            return char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] - '1' : 0;
        }

        /// <summary>The trace (0-based) the marker is on, the index of the scan graph's traces.</summary>
        public new int GetMarkerTrace(int marker) { return TraceIndex(base.GetMarkerTrace(marker)); }
        /// <summary>The reference marker (from 1, as the screen draws it) of a marker (from 0): the Marker panel's Relative To.</summary>
        public new int GetMarkerReference(int marker) {
            return _data.SafeGet<IIntParameterArray>("ReferenceTo")[marker].Value;
        }

        private const int Points = 1000;

        private double XAt(int k) { return XStart + (XStop - XStart) * k / Points; }

        /// <summary>Moves the marker (from 1) to the point the rule picks among the trace's points.</summary>
        private void MoveTo(int marker, Func<double, double, double, bool> better, Func<double, bool> allowed) {
            int i = marker - 1;
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (x == null || i < 0 || i >= x.Size) return;
            int trace = GetMarkerTrace(i);
            double here = x[i].Value, hereY = _valueAt(trace, here);
            double best = double.NaN, bestY = 0;
            for (int k = 0; k <= Points; k++) {
                double xx = XAt(k), y = _valueAt(trace, xx);
                if (allowed(xx) && (double.IsNaN(best) || better(y, bestY, hereY))) { best = xx; bestY = y; }
            }
            if (!double.IsNaN(best))
                x[i].Value = best;
        }

        public void MarkerMin(int marker) {
            MoveTo(marker, (y, bestY, hereY) => y < bestY, xx => true);
        }

        /// <summary>The highest peak lower than the marker's level.</summary>
        public void MarkerNextLower(int marker) {
            double hereY = _valueAt(GetMarkerTrace(marker - 1), GetMarkerAbsXPosition(marker - 1));
            MoveTo(marker, (y, bestY, h) => y > bestY, xx => _valueAt(GetMarkerTrace(marker - 1), xx) < hereY && IsPeak(marker, xx));
        }

        /// <summary>The highest peak right of the marker.</summary>
        public void MarkerNextRight(int marker) {
            double here = GetMarkerAbsXPosition(marker - 1);
            MoveTo(marker, (y, bestY, h) => y > bestY, xx => xx > here && IsPeak(marker, xx));
        }

        /// <summary>The highest peak left of the marker.</summary>
        public void MarkerNextLeft(int marker) {
            double here = GetMarkerAbsXPosition(marker - 1);
            MoveTo(marker, (y, bestY, h) => y > bestY, xx => xx < here && IsPeak(marker, xx));
        }

        // A point of the marker's (from 1) trace higher than the points either side of it.
        private bool IsPeak(int marker, double x) {
            int trace = GetMarkerTrace(marker - 1);
            double step = (XStop - XStart) / Points, y = _valueAt(trace, x);
            return !(_valueAt(trace, x - step) >= y) && !(_valueAt(trace, x + step) > y);
        }
    }
}
