// Stand-in for the host's marker data of the DTMB EVM measurement: where each of the twelve markers stands on the
// trace it reads (a subcarrier, a frequency or a time), its values there, and the peak searches that move it,
// from the measurement's marker settings and result traces.
using System;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public class MarkerDataHandler : MarkerDataHandlerBase {
        public const int MARKER_NUM = 12;

        public MarkerDataHandler(IDataDictionary data) : base(MARKER_NUM, data) {
            Latest.Remove(data);
            Latest.Add(data, this);
            IIntParameterArray references = data.SafeGet<IIntParameterArray>("ReferenceTo");
            IEnumParameterArray types = data.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                SetMarkerReference(m, references[m].Value);
                references[m].AfterValueChanged += (s, e) => SetMarkerReference(m, references[m].Value);
                _types[m] = GetMarkerType(m);
                types[m].AfterValueChanged += (s, e) => OnTypeChanged(m);
            }
        }

        // A measurement built on another's makes its own handler after its base's: the last one made moves the markers.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, MarkerDataHandler> Latest =
            new System.Runtime.CompilerServices.ConditionalWeakTable<IDataDictionary, MarkerDataHandler>();

        private readonly MarkerType[] _types = new MarkerType[MARKER_NUM];

        // A marker turned Delta leaves its reference where it stood (on its trace, turned on) and holds its offset from it,
        // none at first; a delta turned Normal keeps its place.
        private void OnTypeChanged(int marker) {
            MarkerDataHandler latest;
            if (!Latest.TryGetValue(m_data, out latest) || latest != this) return;
            MarkerType was = _types[marker], now = GetMarkerType(marker);
            _types[marker] = now;
            if (was == now) return;
            int reference = GetMarkerReference(marker) - 1;
            if (now == MarkerType.Delta && reference != marker) {
                double x = was == MarkerType.Delta ? GetMarkerAbsXPosition(marker) : XData[marker].Value;
                m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[reference].Value = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[marker].Value;
                if (GetMarkerType(reference) == MarkerType.Off) m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[reference].Value = MarkerType.Normal;
                MoveTo(reference, x);
                XData[marker].Value = 0;
            } else if (was == MarkerType.Delta && now == MarkerType.Normal) {
                XData[marker].Value += GetMarkerAbsXPosition(reference);
            }
        }

        private IDoubleParameterArray XData { get { return m_data.SafeGet<IDoubleParameterArray>("MarkerXValue"); } }

        public int GetMarkerTrace(int marker) {
            return Convert.ToInt32(m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[marker].Value);
        }

        private bool IsDelta(int marker) {
            return GetMarkerType(marker) == MarkerType.Delta;
        }

        /// <summary>The marker's own X: its position, or its offset from its reference for a delta marker.</summary>
        public double GetMarkerXData(int marker) {
            return XData[marker].Value;
        }

        public override double GetMarkerAbsXPosition(int marker) {
            return XData[marker].Value + (IsDelta(marker) ? XData[GetMarkerReference(marker) - 1].Value : 0);
        }

        // The result trace each marker trace reads, and whether it holds I and Q pairs.
        private SAListParameter<float> Trace(int marker, out bool pairs) {
            return m_data.SafeGet<SAListParameter<float>>(TraceName(GetMarkerTrace(marker), out pairs));
        }

        /// <summary>The result list a marker trace reads, and whether it holds I and Q pairs.</summary>
        protected virtual string TraceName(int markerTrace, out bool pairs) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            pairs = trace == MarkerTrace.IqPolarTrace || trace == MarkerTrace.ConstellationTrace;
            switch (trace) {
                case MarkerTrace.IqPolarTrace:
                case MarkerTrace.ConstellationTrace: return "ResIqMeas";
                case MarkerTrace.MERVsCarrTrace: return "MERvsCarrier";
                case MarkerTrace.SpectrumTrace: return "Spectrum";
                case MarkerTrace.AmptdVsCarrTrace: return "AmpvsCarrier";
                case MarkerTrace.PhaseVsCarrTrace: return "PhasevsCarrier";
                case MarkerTrace.GDelayVsCarrTrace: return "GDvsCarrier";
                default: return "AmpvsTime";
            }
        }

        /// <summary>The X settings (XRefValue..., XScaleDiv...) of a trace shown across a span, or null for one shown by point.</summary>
        protected virtual string SpanOf(int markerTrace) {
            MarkerTrace trace = (MarkerTrace)markerTrace;
            return trace == MarkerTrace.SpectrumTrace ? "Spectrum" : trace == MarkerTrace.CCDFGaussTrace || trace == MarkerTrace.MagVsTimeTrace ? "ErrVsTime" : null;
        }

        private int PointCount(int marker) {
            bool pairs;
            SAListParameter<float> trace = Trace(marker, out pairs);
            return trace == null ? 0 : pairs ? trace.Length / 2 : trace.Length;
        }

        // The trace point at an absolute X: a symbol or subcarrier, or a point across the shown frequency or time span.
        private int Index(int marker, double x) {
            int n = PointCount(marker);
            if (n == 0) return -1;
            string span = SpanOf(GetMarkerTrace(marker));
            double step, i = (x - FirstX(GetMarkerTrace(marker), n, out step)) / step;
            if (span != null) {
                double start = m_data.SafeGet<IDoubleParameter>("XRefValue" + span).Value;
                double width = 10 * m_data.SafeGet<IDoubleParameter>("XScaleDiv" + span).Value;
                i = width <= 0 ? 0 : (x - start) / width * (n - 1);
            }
            return (int)Math.Max(0, Math.Min(n - 1, Math.Round(i)));
        }

        /// <summary>The X of a trace shown by point: its first point's X on the graph's axis, and the step between points
        /// (subcarriers numbered from the first, unless the trace's graph numbers them otherwise).</summary>
        protected virtual double FirstX(int markerTrace, int n, out double step) {
            step = 1;
            // The DTMB MER graph centres its subcarriers on zero, or on the centre frequency 2 kHz apart (the
            // measurements built on this one read their own traces).
            if (GetType() != typeof(MarkerDataHandler) || (MarkerTrace)markerTrace != MarkerTrace.MERVsCarrTrace) return 0;
            if ((XScaleType)m_data.SafeGet<IEnumParameter>("XScaleType").Value == XScaleType.Freq) {
                step = 2000;
                return m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value - n / 2 * step;
            }
            return -(n / 2);
        }

        private double XOfIndex(int marker, int index) {
            string span = SpanOf(GetMarkerTrace(marker));
            double step;
            if (span == null) return FirstX(GetMarkerTrace(marker), PointCount(marker), out step) + index * step;
            int n = Math.Max(2, PointCount(marker));
            return m_data.SafeGet<IDoubleParameter>("XRefValue" + span).Value + 10 * m_data.SafeGet<IDoubleParameter>("XScaleDiv" + span).Value * index / (n - 1);
        }

        private float[] ValuesAt(int marker, double x) {
            bool pairs;
            SAListParameter<float> trace = Trace(marker, out pairs);
            int i = Index(marker, x);
            if (i < 0) return pairs ? new float[2] : new float[1];
            return pairs ? new[] { trace.Value[2 * i], trace.Value[2 * i + 1] } : new[] { trace.Value[i] };
        }

        /// <summary>The trace's values under the marker (I and Q on the polar traces).</summary>
        public ListValue GetMarkerAbsYList(int marker) {
            return new SAListValue<float>(ValuesAt(marker, GetMarkerAbsXPosition(marker)));
        }

        /// <summary>The values the readout shows: a delta marker's are taken less its reference's.</summary>
        public ListValue GetMarkerYList(int marker) {
            float[] y = ValuesAt(marker, GetMarkerAbsXPosition(marker));
            if (IsDelta(marker)) {
                int reference = GetMarkerReference(marker) - 1;
                float[] r = ValuesAt(reference, GetMarkerAbsXPosition(reference));
                for (int i = 0; i < y.Length && i < r.Length; i++) y[i] -= r[i];
            }
            return new SAListValue<float>(y);
        }

        private void MoveTo(int marker, double absX) {
            XData[marker].Value = absX - (IsDelta(marker) ? GetMarkerAbsXPosition(GetMarkerReference(marker) - 1) : 0);
        }

        /// <summary>A marker turned on, or moved to another trace, starts at the middle of the trace.</summary>
        public void initializeXArrayFromMarkerTrace(int marker) {
            MoveTo(marker, XOfIndex(marker, PointCount(marker) / 2));
        }

        /// <summary>A normal marker follows its trace to the trace's middle; a delta marker keeps its offset.</summary>
        public void updateXArrayFromMarkerTrace(int marker, bool normal) {
            if (normal) initializeXArrayFromMarkerTrace(marker);
        }

        /// <summary>The MER trace's X scale changed: the marker is kept on a point of the trace.</summary>
        public void updateMERXArrayFromXcaleType(int marker) {
            MoveTo(marker, XOfIndex(marker, Index(marker, GetMarkerAbsXPosition(marker))));
        }

        /// <summary>The subcarriers changed (header type, centre frequency): every marker is kept on its trace.</summary>
        public void SubCarrierArrayRelated_ValueChanged(object sender, EventArgs e) {
            for (int i = 0; i < MARKER_NUM; i++)
                if (GetMarkerType(i) != MarkerType.Off) updateMERXArrayFromXcaleType(i);
        }

        // The height of each point of the marker's trace: its value, or a point's magnitude on the polar traces.
        private float[] Values(int marker) {
            int n = PointCount(marker);
            float[] v = new float[n];
            for (int i = 0; i < n; i++) {
                float[] p = ValuesAt(marker, XOfIndex(marker, i));
                v[i] = p.Length == 2 ? (float)Math.Sqrt(p[0] * p[0] + p[1] * p[1]) : p[0];
            }
            return v;
        }

        private static bool IsPeak(float[] v, int i) {
            return (i == 0 || v[i] > v[i - 1]) && (i == v.Length - 1 || v[i] >= v[i + 1]);
        }

        private void Search(int selected, Func<float[], int, int> pick) {
            int marker = selected - 1;
            float[] v = Values(marker);
            if (v.Length == 0) return;
            int found = pick(v, Index(marker, GetMarkerAbsXPosition(marker)));
            if (found >= 0) MoveTo(marker, XOfIndex(marker, found));
        }

        public void PeakSearchMax(int selected) {
            Search(selected, (v, at) => { int best = 0; for (int i = 1; i < v.Length; i++) if (v[i] > v[best]) best = i; return best; });
        }

        public void PeakSearchMin(int selected) {
            Search(selected, (v, at) => { int best = 0; for (int i = 1; i < v.Length; i++) if (v[i] < v[best]) best = i; return best; });
        }

        /// <summary>The next peak lower than the marker's point (on the polar traces, the next lower point wherever it lies).</summary>
        public void PeakSearchNext(int selected) {
            bool pairs;
            Trace(selected - 1, out pairs);
            Search(selected, (v, at) => {
                int best = -1;
                for (int i = 0; i < v.Length; i++)
                    if (i != at && (pairs || IsPeak(v, i)) && v[i] <= v[at] && (best < 0 || v[i] > v[best])) best = i;
                return best;
            });
        }

        public void PeakSearchNextLeft(int selected) {
            Search(selected, (v, at) => { for (int i = at - 1; i >= 0; i--) if (IsPeak(v, i)) return i; return -1; });
        }

        public void PeakSearchNextRight(int selected) {
            Search(selected, (v, at) => { for (int i = at + 1; i < v.Length; i++) if (IsPeak(v, i)) return i; return -1; });
        }

        /// <summary>The reference marker goes to the highest point, and the marker, as its delta, to the lowest.</summary>
        public void PeakSearchPkToPk(int selected) {
            int marker = selected - 1;
            int reference = GetMarkerReference(marker) - 1;
            if (reference == marker) return;
            m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[reference].Value = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[marker].Value;
            m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[reference].Value = MarkerType.Normal;
            m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[marker].Value = MarkerType.Delta;
            PeakSearchMax(reference + 1);
            PeakSearchMin(selected);
        }
    }
}
