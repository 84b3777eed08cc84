// Stand-in for the host's WLAN demodulation marker data handler: each marker's trace, X (a subcarrier or
// symbol index, or a time) and the Y values read from the measurement's result list for that trace, and the
// peak searches that move a marker along its trace.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanEvm {
    public class WlanEVMMarkerDataHandler : MarkerDataHandlerBase {
        public const int MARKER_NUM = 12;
        private readonly Func<int, float[]> _traceOf;
        private readonly Func<int, bool> _isIq;
        private readonly Func<int, double[]> _axisOf;

        /// <param name="traceOf">The values of the trace that marker index's MarkerTrace names.</param>
        /// <param name="isIq">Whether that trace holds I and Q interleaved (the constellation's, if not given).</param>
        /// <param name="axisOf">Where that trace stands on its graph: the X of its first point, the step of a point and the
        /// origin of the X readout (a time or a frequency); null for a trace counted from 0.</param>
        public WlanEVMMarkerDataHandler(IDataDictionary data, Func<int, float[]> traceOf, Func<int, bool> isIq = null, Func<int, double[]> axisOf = null) : base(MARKER_NUM, data) {
            _traceOf = traceOf;
            _isIq = isIq ?? (index => Equals(GetMarkerTrace(index), MarkerTrace.Constellation));
            _axisOf = axisOf ?? (index => null);
        }

        public object GetMarkerTrace(int index) {
            return m_data.SafeGet<IEnumParameterArray>("MarkerTrace")[index].Value;
        }

        private float[] Trace(int index) {
            return _traceOf(index) ?? new float[0];
        }

        // A constellation's trace holds I and Q interleaved: a marker's point is a symbol, its Y values the symbol's I and Q.
        private bool IsIq(int index) {
            return _isIq(index);
        }

        private int Point(int index) {
            int count = IsIq(index) ? Trace(index).Length / 2 : Trace(index).Length;
            if (count == 0) return 0;
            return Math.Max(0, Math.Min(count - 1, (int)Math.Round(MarkerXDataArray[index].Value)));
        }

        /// <summary>The marker's point where its graph draws it, counted from the X of the trace's first point.</summary>
        private double GraphX(int index) {
            double[] axis = _axisOf(index);
            return axis == null ? Point(index) : axis[0] + Point(index);
        }

        /// <summary>The marker's X as a time or frequency on a trace that has one, else its X value.</summary>
        private double ReadoutX(int index) {
            double[] axis = _axisOf(index);
            return axis == null ? MarkerXDataArray[index].Value : axis[2] + GraphX(index) * axis[1];
        }

        public double GetMarkerScpiX(int index) { return ReadoutX(index); }
        public double GetMarkerSubCarr(int index) { return GraphX(index); }
        public double GetMarkerSymbol(int index) { return GraphX(index); }
        public double GetMarkerXSymbol(int index) { return GraphX(index); }
        public double GetMarkerXinTime(int index) { return MarkerXDataArray[index].Value; }
        public double GetMarkerTime(int index) { return ReadoutX(index); }

        /// <summary>The marker's Y value: the trace's value at the marker's point (a symbol's I and Q on a constellation),
        /// less its reference marker's for a delta marker.</summary>
        public ListValue GetMarkerYList(int index) {
            double[] y = Values(index);
            int reference = GetMarkerReference(index) - 1;
            if (GetMarkerType(index) == MarkerDepInfos.MarkerType.DeltaMarker && reference != index && reference >= 0 && reference < MARKER_NUM) {
                double[] r = Values(reference);
                for (int k = 0; k < Math.Min(y.Length, r.Length); k++) y[k] -= r[k];
            }
            return new SAListValue<double>(y);
        }

        /// <summary>Where the marker stands: the trace's value at its point (a symbol's I and Q on a constellation).</summary>
        public ListValue GetMarkerAbsYPosList(int index) {
            return new SAListValue<double>(Values(index));
        }

        private double[] Values(int index) {
            float[] trace = Trace(index);
            int p = Point(index);
            if (IsIq(index))
                return trace.Length < 2 ? new double[0] : new double[] { trace[2 * p], trace[2 * p + 1] };
            return trace.Length == 0 ? new double[0] : new double[] { trace[p] };
        }

        private void MoveTo(int index, int point) {
            MarkerXDataArray[index].Value = point;
        }

        /// <summary>The height of each point of the marker's trace: its value, or a symbol's magnitude on a constellation.</summary>
        private float[] Heights(int index) {
            float[] t = Trace(index);
            if (!IsIq(index)) return t;
            float[] h = new float[t.Length / 2];
            for (int k = 0; k < h.Length; k++) h[k] = (float)Math.Sqrt(t[2 * k] * t[2 * k] + t[2 * k + 1] * t[2 * k + 1]);
            return h;
        }

        // The peak searches take the marker's number (from 1), as the selected marker holds it.
        public void PeakSearchMax(int marker) {
            float[] t = Heights(marker - 1);
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (t[i] > t[best]) best = i;
            MoveTo(marker - 1, best);
        }

        public void PeakSearchMin(int marker) {
            float[] t = Heights(marker - 1);
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (t[i] < t[best]) best = i;
            MoveTo(marker - 1, best);
        }

        /// <summary>The next lower value than the marker's, wherever it lies.</summary>
        public void PeakSearchNext(int marker) {
            int index = marker - 1;
            float[] t = Heights(index);
            if (t.Length == 0) return;
            int at = Point(index), best = -1;
            for (int i = 0; i < t.Length; i++)
                if (t[i] < t[at] && (best < 0 || t[i] > t[best])) best = i;
            if (best >= 0) MoveTo(index, best);
        }

        public void PeakSearchNextLeft(int marker) { NextPeak(marker - 1, -1); }
        public void PeakSearchNextRight(int marker) { NextPeak(marker - 1, 1); }

        /// <summary>The nearest local maximum in the given direction.</summary>
        private void NextPeak(int index, int step) {
            float[] t = Heights(index);
            for (int i = Point(index) + step; i > 0 && i < t.Length - 1; i += step)
                if (t[i] >= t[i - 1] && t[i] >= t[i + 1]) { MoveTo(index, i); return; }
        }

        /// <summary>The marker to the maximum.</summary>
        public void PeakSearchPkToPk(int marker) {
            PeakSearchMax(marker);
        }
    }
}
