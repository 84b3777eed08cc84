// Stand-in for the host's marker data handler of a measurement: reads the markers' state, type, trace, reference and position from the measurement's marker parameters.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.MarkerDepInfos;

namespace Agilent.SA.Measurements {
    public class MarkerDataHandler : MarkerDataHandlerBase {
        private readonly IDataDictionary _data;
        private readonly Func<int, double, double> _traceValueAt;

        /// <param name="traceValueAt">The value of a trace (0-based) at an x, for a marker's Y.</param>
        public MarkerDataHandler(IDataDictionary data, Func<int, double, double> traceValueAt) : base(MarkerGroup.Count, data) {
            _data = data;
            _traceValueAt = traceValueAt;
        }

        private IParameterArray Array(string name) { return _data.SafeGet<IParameterArray>(name); }

        private object Element(string name, int marker) {
            IParameterArray a = Array(name);
            return a == null || marker < 0 || marker >= a.Size ? null : a[marker].Value;
        }

        public int MarkerCount { get { IParameterArray a = Array("MarkerState"); return a == null ? 0 : a.Size; } }

        /// <summary>The selected marker, 1-based.</summary>
        public int GetSelectedMarker() {
            IIntParameter p = _data.SafeGet<IIntParameter>("SelectedMarker");
            return p == null ? 1 : p.Value;
        }

        public bool GetMarkerState(int marker) { return Element("MarkerState", marker) as bool? ?? false; }

        public virtual MarkerType GetMarkerType(int marker) {
            object v = Element("MarkerType", marker);
            return v == null ? MarkerType.Normal : (MarkerType)Enum.ToObject(typeof(MarkerType), Convert.ToInt32(v));
        }

        /// <summary>The trace (0-based) the marker is on.</summary>
        public int GetMarkerTrace(int marker) {
            object v = Element("MarkerTraceEnum", marker);
            return v == null ? 0 : Convert.ToInt32(v);
        }

        /// <summary>The reference marker (0-based) of a delta marker.</summary>
        public virtual int GetMarkerReference(int marker) {
            object v = Element("MarkerReference", marker);
            return v == null ? (marker + 1) % Math.Max(1, MarkerCount) : Convert.ToInt32(v) - 1;
        }

        /// <summary>Whether a delta marker's MarkerXValue is its distance from its reference marker (its position and the
        /// searches read and write it so); else every marker's MarkerXValue is its own x.</summary>
        public bool DeltaXRelative { get; set; }

        /// <summary>Whether the marker (0-based) is a delta marker (its kind as the measurement writes it).</summary>
        protected virtual bool IsDeltaMarker(int marker) {
            MarkerType type = GetMarkerType(marker);
            return type == MarkerType.Delta || type == MarkerType.RefMrkDelta;
        }

        // The reference (0-based) a delta marker's X is taken from, or -1.
        private int RelativeTo(int marker) {
            int reference = GetMarkerReference(marker);
            return DeltaXRelative && reference != marker && reference >= 0 && reference < MarkerCount && IsDeltaMarker(marker) ? reference : -1;
        }

        /// <summary>The X value that puts the marker (0-based) at x: x less its reference's where its X is relative.</summary>
        public double XValueAt(int marker, double x) {
            int reference = RelativeTo(marker);
            return reference < 0 ? x : x - GetMarkerAbsXPosition(reference);
        }

        private bool[] _relative = new bool[0];

        /// <summary>Whether the marker's (0-based) X value was last made its distance from its reference (FollowDeltaX).</summary>
        protected bool IsXRelative(int marker) { return marker >= 0 && marker < _relative.Length && _relative[marker]; }

        /// <summary>After the marker's (0-based) kind changed: its X value becomes its distance from its reference (made
        /// delta) or its own x again (made normal), so that it stays where it stood.</summary>
        public void FollowDeltaX(int marker) {
            IDoubleParameterArray xs = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (xs == null || marker < 0 || marker >= xs.Size) return;
            if (_relative.Length != xs.Size) _relative = new bool[xs.Size];
            int reference = RelativeTo(marker);
            if (_relative[marker] == reference >= 0) return;
            int from = reference >= 0 ? reference : GetMarkerReference(marker);
            double offset = from >= 0 && from < xs.Size ? GetMarkerAbsXPosition(from) : 0;
            _relative[marker] = reference >= 0;
            xs[marker].Value += reference >= 0 ? -offset : offset;
        }

        public new virtual double GetMarkerAbsXPosition(int marker) { return AbsX(marker, MarkerCount); }

        // Its X, plus its reference's where it is relative (a chain of references followed at most depth deep).
        private double AbsX(int marker, int depth) {
            object v = Element("MarkerXValue", marker);
            int reference = depth > 0 ? RelativeTo(marker) : -1;
            return (v == null ? 0 : Convert.ToDouble(v)) + (reference < 0 ? 0 : AbsX(reference, depth - 1));
        }

        public new virtual double GetMarkerAbsYPosition(int marker) {
            return _traceValueAt == null ? 0 : _traceValueAt(GetMarkerTrace(marker), GetMarkerAbsXPosition(marker));
        }

        public bool IsAnyMarkerOn {
            get {
                for (int i = 0; i < MarkerCount; i++)
                    if (GetMarkerState(i)) return true;
                return false;
            }
        }

        /// <summary>Peak search: the marker (1-based) moves to the highest point of its trace.</summary>
        public void MarkerMax(int marker) {
            int i = marker - 1;
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (x == null || _traceValueAt == null || i < 0 || i >= x.Size) return;
            Func<int, double, double> f = _traceValueAt;
            double start = XStart, stop = XStop, best = start, bestY = double.MinValue;
            for (int k = 0; k <= 1000; k++) {
                double xx = start + (stop - start) * k / 1000.0;
                double y = f(GetMarkerTrace(i), xx);
                if (y > bestY) { bestY = y; best = xx; }
            }
            MoveTo(i, best);
        }

        /// <summary>The x range a peak search covers.</summary>
        public double XStart { get; set; }
        public double XStop { get; set; }

        // The searched range: the one set, else the span about the centre frequency.
        private void Range(out double start, out double stop) {
            start = XStart;
            stop = XStop;
            IFrequencyParameter cf = _data.SafeGet<IFrequencyParameter>("Center Frequency UI") ?? _data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = _data.SafeGet<IFrequencyParameter>("Span");
            if (start == stop && cf != null && span != null) {
                start = cf.Value - span.Value / 2;
                stop = cf.Value + span.Value / 2;
            }
        }

        // The marker's trace at 1001 points over the range.
        private double[] Points(int marker, out double start, out double step) {
            double stop;
            Range(out start, out stop);
            step = (stop - start) / 1000;
            double[] y = new double[1001];
            for (int k = 0; k < y.Length; k++)
                y[k] = _traceValueAt == null ? double.NaN : _traceValueAt(GetMarkerTrace(marker), start + step * k);
            return y;
        }

        /// <summary>Moves the marker (0-based) to x: its X value is x, less its reference's where its X is relative.</summary>
        public override void SetMarkerAbsXPosition(int marker, double x) {
            IDoubleParameterArray xs = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (xs != null && marker >= 0 && marker < xs.Size) xs[marker].Value = XValueAt(marker, x);
        }

        private void MoveTo(int marker, double x) {
            IDoubleParameterArray xs = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (xs != null && marker >= 0 && marker < xs.Size) SetMarkerAbsXPosition(marker, x);
        }

        private static bool IsPeak(double[] y, int k) {
            return (k == 0 || y[k] > y[k - 1]) && (k == y.Length - 1 || y[k] >= y[k + 1]);
        }

        /// <summary>Puts a marker (0-based) that is just turned on at the middle of its trace's range.</summary>
        public void InitializeXArrayFromMarkerTrace(int marker) {
            double start, stop;
            Range(out start, out stop);
            MoveTo(marker, (start + stop) / 2);
        }

        /// <summary>Peak search: the marker (1-based) to the highest point of its trace.</summary>
        public void PeakSearchMax(int marker) { Search(marker, (y, k, cur) => true, true); }

        /// <summary>The marker (1-based) to the lowest point of its trace.</summary>
        public void PeakSearchMin(int marker) { Search(marker, (y, k, cur) => true, false); }

        /// <summary>The marker (1-based) to the highest peak below its present level.</summary>
        public void PeakSearchNext(int marker) { Search(marker, (y, k, cur) => IsPeak(y, k) && y[k] < y[cur], true); }

        /// <summary>The marker (1-based) to the nearest peak right of it.</summary>
        public void PeakSearchNextRight(int marker) { Nearest(marker, 1); }

        /// <summary>The marker (1-based) to the nearest peak left of it.</summary>
        public void PeakSearchNextLeft(int marker) { Nearest(marker, -1); }

        private int Current(int marker, double start, double step, int count) {
            int k = step == 0 ? 0 : (int)Math.Round((GetMarkerAbsXPosition(marker) - start) / step);
            return Math.Max(0, Math.Min(count - 1, k));
        }

        private void Search(int marker, Func<double[], int, int, bool> candidate, bool highest) {
            double start, step;
            double[] y = Points(marker - 1, out start, out step);
            int cur = Current(marker - 1, start, step, y.Length), best = -1;
            for (int k = 0; k < y.Length; k++)
                if (!double.IsNaN(y[k]) && candidate(y, k, cur) && (best < 0 || (highest ? y[k] > y[best] : y[k] < y[best]))) best = k;
            if (best >= 0) MoveTo(marker - 1, start + step * best);
        }

        private void Nearest(int marker, int direction) {
            double start, step;
            double[] y = Points(marker - 1, out start, out step);
            for (int k = Current(marker - 1, start, step, y.Length) + direction; k >= 0 && k < y.Length; k += direction)
                if (!double.IsNaN(y[k]) && IsPeak(y, k)) { MoveTo(marker - 1, start + step * k); return; }
        }

        /// <summary>The marker's level (0-based marker) as a list of one value.</summary>
        public Keysight.Ccl.Api.UI.ListValue GetMarkerYList(int marker) {
            return new SAListValue<double>(new[] { GetMarkerAbsYPosition(marker) });
        }

        /// <summary>Marker to CF: the centre frequency takes the selected marker's frequency.</summary>
        public void OnMarkerToCFClick(object sender, EventArgs e) {
            IFrequencyParameter cf = _data.SafeGet<IFrequencyParameter>("Center Frequency UI") ?? _data.SafeGet<IFrequencyParameter>("Center Frequency");
            int marker = GetSelectedMarker() - 1;
            if (cf != null && GetMarkerState(marker)) cf.Value = GetMarkerAbsXPosition(marker);
        }
    }
}
