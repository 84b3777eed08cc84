// Stand-in for the host's WiMAX OFDMA marker data handler: each marker's trace (MarkerTraceEnum),
// its point on that trace (MarkerXValue, a subcarrier, symbol or sample index), the Y values read
// there from the measurement's results, and the peak searches that move the marker along its trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public class WimaxOfdmaModAnalysisMarkerDataHandler : MarkerDataHandlerBase {
        public const int MARKER_NUM = 12;
        private readonly Func<MarkerTrace, float[]> _traceOf;

        /// <param name="traceOf">The values of a trace (a constellation: I and Q interleaved).</param>
        public WimaxOfdmaModAnalysisMarkerDataHandler(IDataDictionary data, Func<MarkerTrace, float[]> traceOf) : base(MARKER_NUM, data) {
            _traceOf = traceOf;
            IIntParameterArray references = data.SafeGet<IIntParameterArray>("ReferenceTo");
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                SetMarkerReference(m, references[m].Value);
                references[m].AfterValueChanged += (s, e) => SetMarkerReference(m, references[m].Value);
                _wasDelta[m] = IsDelta(m);
                MarkerTypeDataArray[m].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        private readonly bool[] _wasDelta = new bool[MARKER_NUM];

        private bool IsDelta(int index) { return GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta; }

        // The reference of a delta marker (from 0), or -1 where it has none.
        private int ReferenceOf(int index) {
            int reference = GetMarkerReference(index) - 1;
            return IsDelta(index) && reference != index && reference >= 0 && reference < MARKER_NUM ? reference : -1;
        }

        // A marker turned Delta leaves its reference on its trace where it stood, turned on.
        private void OnTypeChanged(int index) {
            bool was = _wasDelta[index];
            _wasDelta[index] = IsDelta(index);
            int reference = ReferenceOf(index);
            if (was || reference < 0) return;
            m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[reference].Value = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
            MarkerTypeDataArray[reference].Value = MarkerDepInfos.MarkerType.NormalMarker;
            MarkerStateDataArray[reference].Value = true;
            MoveTo(reference, Point(index));
        }

        /// <summary>The marker's type as this screen's graphs take it: the Marker panel's Normal is a Fixed marker, its Delta a Delta.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int index) {
            MarkerDepInfos.MarkerType type = base.GetMarkerType(index);
            if (type == MarkerDepInfos.MarkerType.Normal || type == MarkerDepInfos.MarkerType.NormalMarker) return MarkerDepInfos.MarkerType.Fixed;
            return type == MarkerDepInfos.MarkerType.DeltaMarker ? MarkerDepInfos.MarkerType.Delta : type;
        }

        public object GetMarkerTrace(int index) {
            return (MarkerTrace)(int)m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[index].Value;
        }

        private MarkerTrace TraceOf(int index) { return (MarkerTrace)GetMarkerTrace(index); }
        private bool IsIq(MarkerTrace t) { return t == MarkerTrace.All || t == MarkerTrace.Constellation; }

        private float[] Trace(int index) {
            MarkerTrace t = TraceOf(index);
            return _traceOf(t == MarkerTrace.All ? MarkerTrace.Constellation : t) ?? new float[0];
        }

        private int Count(int index) { return IsIq(TraceOf(index)) ? Trace(index).Length / 2 : Trace(index).Length; }

        private int Point(int index) {
            int count = Count(index);
            if (count == 0) return 0;
            return Math.Max(0, Math.Min(count - 1, (int)Math.Round(MarkerXDataArray[index].Value)));
        }

        private static double Db(double v) { return 20 * Math.Log10(Math.Max(1e-12, Math.Abs(v))); }

        /// <summary>The point the readout shows: a delta marker's from its reference's.</summary>
        public double GetMarkerScpiX(int index) { int r = ReferenceOf(index); return Point(index) - (r < 0 ? 0 : Point(r)); }
        public int GetMarkerXSubCarrier(int index) { return Place(index, false); }
        public int GetMarkerXSymbol(int index) { return Place(index, true); }
        public int GetMarkerSubCarr(int index) { return Place(index, false); }
        public int GetMarkerSymbol(int index) { return Place(index, true); }

        // The subcarrier (from the DC one) or symbol (from the zone's first) of the marker's point, where its trace holds
        // every subcarrier of every symbol analysed, one symbol after another; the point elsewhere.
        private int Place(int index, bool symbol) {
            int sub = m_data.SafeGet<IIntParameter>("ResBebopZoneNumSubcarriers").Value, p = Point(index);
            if (sub <= 0 || Count(index) != sub * m_data.SafeGet<IIntParameter>("ParamRegionIntervalInSymbol").Value) return p;
            int offset = m_data.SafeGet<IBooleanParameter>("SetupZoneOffsetAuto").Value ? 0 : m_data.SafeGet<IIntParameter>("SetupZoneOffset").Value;
            return symbol ? p / sub + offset : p % sub - sub / 2;
        }
        public override double GetMarkerAbsXPosition(int index) { return Point(index); }

        /// <summary>
        /// The values at the marker's point: a symbol's I and Q, its error (% and dB) and power on All;
        /// I and Q on the constellation; the error in % and dB on an error trace; the value elsewhere.
        /// </summary>
        public ListValue GetMarkerYList(int index) {
            double[] y = AbsY(index);
            int r = ReferenceOf(index);
            if (r >= 0) {
                // A delta marker reads its values less its reference's.
                double[] ry = AbsY(r);
                for (int k = 0; k < y.Length && k < ry.Length; k++) y[k] -= ry[k];
            }
            return new SAListValue<double>(y);
        }

        private double[] AbsY(int index) {
            MarkerTrace t = TraceOf(index);
            float[] trace = Trace(index);
            int p = Point(index);
            if (trace.Length == 0) return new double[0];
            if (IsIq(t)) {
                double i = trace[2 * p], q = trace[2 * p + 1];
                if (t == MarkerTrace.Constellation) return new[] { i, q };
                float[] err = _traceOf(MarkerTrace.ErrorVsCarr) ?? new float[0];
                double e = err.Length > p ? err[p] : 0;
                return new[] { i, q, 100 * e, Db(e), 10 * Math.Log10(Math.Max(1e-12, i * i + q * q)) };
            }
            if (t == MarkerTrace.ErrorVsCarr || t == MarkerTrace.ErrorVsCarrAve || t == MarkerTrace.ErrorVsSymb || t == MarkerTrace.ErrorVsSymbAve)
                return new[] { 100 * trace[p], Db(trace[p]) };
            return new[] { (double)trace[p] };
        }

        /// <summary>The values at the marker's point, where it is drawn.</summary>
        public ListValue GetMarkerAbsYPosList(int index) { return new SAListValue<double>(AbsY(index)); }

        private void MoveTo(int index, int point) { MarkerXDataArray[index].Value = point; }

        // The value a search compares: the power of a symbol on a constellation, the value elsewhere.
        private double[] Values(int index) {
            float[] t = Trace(index);
            bool iq = IsIq(TraceOf(index));
            double[] v = new double[iq ? t.Length / 2 : t.Length];
            for (int i = 0; i < v.Length; i++) v[i] = iq ? t[2 * i] * t[2 * i] + t[2 * i + 1] * t[2 * i + 1] : t[i];
            return v;
        }

        // The searches take the marker numbered from 1, as the screen's Peak Search keys hand it.
        public void PeakSearchMax(int marker) {
            int index = marker - 1;
            double[] t = Values(index);
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (t[i] > t[best]) best = i;
            MoveTo(index, best);
        }

        public void PeakSearchMin(int marker) {
            int index = marker - 1;
            double[] t = Values(index);
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (t[i] < t[best]) best = i;
            MoveTo(index, best);
        }

        /// <summary>The next lower value than the marker's, wherever it lies.</summary>
        public void PeakSearchNext(int marker) {
            int index = marker - 1;
            double[] t = Values(index);
            if (t.Length == 0) return;
            int at = Point(index), best = -1;
            for (int i = 0; i < t.Length; i++)
                if (t[i] < t[at] && (best < 0 || t[i] > t[best])) best = i;
            if (best >= 0) MoveTo(index, best);
        }

        public void PeakSearchNextLeft(int marker) { NextPeak(marker - 1, -1); }
        public void PeakSearchNextRight(int marker) { NextPeak(marker - 1, 1); }

        private void NextPeak(int index, int step) {
            double[] t = Values(index);
            for (int i = Point(index) + step; i > 0 && i < t.Length - 1; i += step)
                if (t[i] >= t[i - 1] && t[i] >= t[i + 1]) { MoveTo(index, i); return; }
        }

        public void PeakSearchPkToPk(int index) { PeakSearchMax(index); }
    }
}
