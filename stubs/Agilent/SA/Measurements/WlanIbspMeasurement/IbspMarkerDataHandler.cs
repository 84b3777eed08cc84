// Stand-in for the host's marker data handler of the WLAN in-band spurious measurement: the markers
// of the RF envelope and the spectrum, and the searches that move a marker along its trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public class IbspMarkerDataHandler : MarkerDataHandler {
        public const int MARKER_NUM = IbspMeasurement.Markers;
        private const int SearchPoints = 1001;
        private readonly IDataDictionary _data;
        private readonly Func<int, double, double> _valueAt;
        private readonly Func<int, Tuple<double, double>> _range;

        /// <param name="valueAt">The value of a trace at an x.</param>
        /// <param name="range">The x range of a trace.</param>
        public IbspMarkerDataHandler(IDataDictionary data, Func<int, double, double> valueAt, Func<int, Tuple<double, double>> range)
            : base(data, valueAt) {
            _data = data;
            _valueAt = valueAt;
            _range = range;
            // The markers' levels follow their places, types and traces; a marker made delta puts its reference there.
            IParameterArray types = data.SafeGet<IParameterArray>("MarkerTypeEnum"), xs = data.SafeGet<IParameterArray>("MarkerXValue");
            IDoubleParameterArray ys = data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            for (int i = 0; types != null && xs != null && i < Math.Min(types.Size, xs.Size); i++) {
                int marker = i;
                // A level reads to a hundredth of a dB.
                if (ys != null && i < ys.Size) ys[i].FormatString = "{0:F2}";
                types[i].AfterValueChanged += (s, e) => OnMarkerTypeChanged(marker);
                xs[i].AfterValueChanged += (s, e) => ReadMarkerLevels();
            }
            foreach (string trace in new[] { "SpectrumTrace", "RfEnvelopeTrace" }) {
                IDataObject t = data.SafeGet<IDataObject>(trace);
                if (t != null) t.AfterValueChanged += (s, e) => ReadMarkerLevels();
            }
        }

        /// <summary>A marker made delta puts its reference marker, turned on, on its trace where it stands (its X then its
        /// distance from there, where delta X values are relative).</summary>
        private void OnMarkerTypeChanged(int marker) {
            int reference = GetMarkerReference(marker);
            IParameterArray x = _data.SafeGet<IParameterArray>("MarkerXValue"), traces = _data.SafeGet<IParameterArray>("MarkerTraceEnum");
            IParameterArray types = _data.SafeGet<IParameterArray>("MarkerTypeEnum"), states = _data.SafeGet<IParameterArray>("MarkerState");
            if (IsDeltaMarker(marker) && !IsXRelative(marker) && reference != marker && reference >= 0 && reference < x.Size) {
                traces[reference].Value = traces[marker].Value;
                x[reference].Value = x[marker].Value;
                types[reference].Value = MarkerDepInfos.MarkerType.Normal;
                states[reference].Value = true;
            }
            FollowDeltaX(marker);
            ReadMarkerLevels();
        }

        /// <summary>A Delta marker (and a DeltaMarker, where delta X values are relative).</summary>
        protected override bool IsDeltaMarker(int marker) {
            MarkerDepInfos.MarkerType type = GetMarkerType(marker);
            return type == MarkerDepInfos.MarkerType.Delta || (DeltaXRelative && type == MarkerDepInfos.MarkerType.DeltaMarker);
        }

        /// <summary>Each marker's level (MarkerYValue) on its trace at its x, a delta marker's against its reference marker's
        /// (where the measurement leaves it to the marker data).</summary>
        private void ReadMarkerLevels() {
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXValue"), y = _data.SafeGet<IDoubleParameterArray>("MarkerYValue");
            if (!WritesMarkerLevel || x == null || y == null) return;
            for (int i = 0; i < Math.Min(x.Size, y.Size); i++) {
                double level = GetMarkerAbsYPosition(i);
                int reference = GetMarkerReference(i);
                if (GetMarkerType(i) == MarkerDepInfos.MarkerType.Delta && reference >= 0 && reference < x.Size && reference != i)
                    level -= GetMarkerAbsYPosition(reference);
                y[i].Value = level;
            }
        }

        /// <summary>The marker's type, as the marker keys set it.</summary>
        public new MarkerDepInfos.MarkerType GetMarkerType(int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>("MarkerTypeEnum");
            return a == null || marker < 0 || marker >= a.Size ? MarkerDepInfos.MarkerType.Normal : (MarkerDepInfos.MarkerType)a[marker].Value;
        }

        /// <summary>Whether a search writes the marker's level (MarkerYValue), for a measurement that does not read it itself.</summary>
        public bool WritesMarkerLevel { get; set; }

        // An array's element, or a single setting's value.
        private double Element(string name, int marker) {
            IParameterArray a = _data.SafeGet<IParameterArray>(name);
            if (a != null) return marker < 0 || marker >= a.Size ? 0 : Convert.ToDouble(a[marker].Value);
            IDataObject p = _data.SafeGet<IDataObject>(name);
            return p == null ? 0 : Convert.ToDouble(p.Value);
        }

        /// <summary>The marker's band function, as the marker function keys number it: 1 noise, 2 band power, 3 band density, else off.</summary>
        public MarkerFunctionType GetMarkerFunctionType(int marker) {
            switch ((int)Element(IBSpuriousNames.MarkerFunctionType, marker)) {
                case 1: return MarkerFunctionType.BAND_FUNCTION_DENSITY;
                case 2: return MarkerFunctionType.BAND_FUNCTION_POWER;
                case 3: return MarkerFunctionType.BAND_FUNCTION_POWER_DENSITY;
                default: return MarkerFunctionType.OFF;
            }
        }

        public double GetBandSpan(int marker) { return Element(IBSpuriousNames.MarkerBandSpan, marker); }

        /// <summary>The marker's point on its trace (of the sweep's points), from its x.</summary>
        public double GetMarkerXIndex(int marker) {
            Tuple<double, double> r = _range(GetMarkerTrace(marker));
            double span = r.Item2 - r.Item1;
            int points = Math.Max(2, (int)Element("Sweep Points", 0));
            return span == 0 ? 0 : (GetMarkerAbsXPosition(marker) - r.Item1) / span * (points - 1);
        }

        private double X(int trace, int k) {
            Tuple<double, double> r = _range(trace);
            return r.Item1 + (r.Item2 - r.Item1) * k / (SearchPoints - 1);
        }

        private double Y(int trace, int k) { return _valueAt(trace, X(trace, k)); }

        private int Index(int marker) { return Math.Max(0, Math.Min(SearchPoints - 1, (int)Math.Round(GetMarkerXIndex(marker)))); }

        private bool IsPeak(int trace, int k) {
            double y = Y(trace, k);
            return (k == 0 || Y(trace, k - 1) < y) && (k == SearchPoints - 1 || Y(trace, k + 1) <= y);
        }

        /// <summary>Moves the marker (1-based) to the point the choice picks among the trace's points.</summary>
        private void MoveTo(int marker, Func<int, int, bool> better, Func<int, int, bool> allowed) {
            int i = marker - 1;
            IDoubleParameterArray x = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (x == null || i < 0 || i >= x.Size) return;
            int trace = GetMarkerTrace(i), from = Index(i), best = -1;
            for (int k = 0; k < SearchPoints; k++) {
                if (!allowed(trace, k) || (k == from && best >= 0)) continue;
                if (best < 0 || better(k, best)) best = k;
            }
            if (best < 0) return;
            x[i].Value = XValueAt(i, X(trace, best));
            ReadMarkerLevels();
        }

        public new void MarkerMax(int marker) {
            int t = GetMarkerTrace(marker - 1);
            MoveTo(marker, (k, b) => Y(t, k) > Y(t, b), (tr, k) => true);
        }

        public void MarkerMin(int marker) {
            int t = GetMarkerTrace(marker - 1);
            MoveTo(marker, (k, b) => Y(t, k) < Y(t, b), (tr, k) => true);
        }

        /// <summary>The highest peak below the marker's level.</summary>
        public void MarkerNextLower(int marker) {
            int t = GetMarkerTrace(marker - 1);
            double level = Y(t, Index(marker - 1));
            MoveTo(marker, (k, b) => Y(t, k) > Y(t, b), (tr, k) => IsPeak(tr, k) && Y(tr, k) < level);
        }

        /// <summary>The nearest peak left of the marker.</summary>
        public void MarkerNextLeft(int marker) {
            int from = Index(marker - 1);
            MoveTo(marker, (k, b) => k > b, (tr, k) => IsPeak(tr, k) && k < from);
        }

        /// <summary>The nearest peak right of the marker.</summary>
        public void MarkerNextRight(int marker) {
            int from = Index(marker - 1);
            MoveTo(marker, (k, b) => k < b, (tr, k) => IsPeak(tr, k) && k > from);
        }

        /// <summary>Peak to peak: the marker goes to the highest point, its reference marker to the lowest.</summary>
        public void MarkerPkToPk(int marker) {
            MarkerMax(marker);
            int reference = GetMarkerReference(marker - 1) + 1;
            if (reference != marker) MarkerMin(reference);
        }
    }
}
