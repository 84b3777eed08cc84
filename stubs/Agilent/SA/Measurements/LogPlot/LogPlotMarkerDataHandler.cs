// Stand-in for the host's log plot marker data: each marker's offset (absolute, or relative to its
// reference marker on the delta scale), its level read off its trace, its band function (integrated
// RMS noise, residual FM, averaged noise density) over its band, and the spur searches on a raw trace.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot {
    public class LogPlotMarkerDataHandler : MarkerDataHandlerBase {
        private readonly LogPlotMeasurement _meas;
        private readonly double[] _absX = new double[LogPlotMeasurement.MARKER_NUM];
        private bool _updating;

        public LogPlotMarkerDataHandler(LogPlotMeasurement meas) : base(LogPlotMeasurement.MARKER_NUM, meas.DataDictionary) {
            _meas = meas;
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                _absX[m] = MarkerXDataArray[m].Value;
                MarkerXDataArray[m].AfterValueChanged += (s, e) => { if (!_updating) { _absX[m] = AbsFromX(m); UpdateMarkers(); } };
                Array<IEnumParameterArray>(NameStrings.MarkerFunctionType)[m].AfterValueChanged += (s, e) => UpdateMarkers();
                Array<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType)[m].AfterValueChanged += (s, e) => UpdateMarkers();
                Array<IEnumParameterArray>(NameStrings.DeltaMarkerScale)[m].AfterValueChanged += (s, e) => UpdateMarkers();
                Array<IEnumParameterArray>("MarkerTraceEnum")[m].AfterValueChanged += (s, e) => UpdateMarkers();
                // A marker turned Delta takes its reference marker, which, if off, turns on where the marker stands, on its trace.
                MarkerTypeDataArray[m].AfterValueChanged += (s, e) => {
                    if (MarkerDepInfos.MarkerType.Delta.Equals(MarkerTypeDataArray[m].Value)) {
                        int r = m == 0 ? 1 : 0;
                        SetMarkerReference(m, r + 1);
                        if (!MarkerStateDataArray[r].Value) {
                            _absX[r] = _absX[m];
                            Array<IEnumParameterArray>("MarkerTraceEnum")[r].Value = Array<IEnumParameterArray>("MarkerTraceEnum")[m].Value;
                            MarkerStateDataArray[r].Value = true;
                        }
                    }
                    UpdateMarkers();
                };
                Band(NameStrings.MarkerBandSpan)[m].AfterValueChanged += (s, e) => {
                    if (_updating) return;
                    double half = Band(NameStrings.MarkerBandSpan)[m].Value / 2;
                    Band(NameStrings.MarkerBandLeft)[m].Value = Math.Max(0, _absX[m] - half);
                    Band(NameStrings.MarkerBandRight)[m].Value = _absX[m] + half;
                };
                EventHandler edges = (s, e) => {
                    if (_updating) return;
                    _updating = true;
                    Band(NameStrings.MarkerBandSpan)[m].Value = Band(NameStrings.MarkerBandRight)[m].Value - Band(NameStrings.MarkerBandLeft)[m].Value;
                    _updating = false;
                    UpdateMarkers();
                };
                Band(NameStrings.MarkerBandLeft)[m].AfterValueChanged += edges;
                Band(NameStrings.MarkerBandRight)[m].AfterValueChanged += edges;
            }
        }

        private T Array<T>(string name) where T : class { return m_data.SafeGet<T>(name); }
        private IDoubleParameterArray Band(string name) { return m_data.SafeGet<IDoubleParameterArray>(name); }
        private double Start { get { return m_data.SafeGet<IDoubleParameter>(NameStrings.StartOffset).Value; } }
        private double Stop { get { return m_data.SafeGet<IDoubleParameter>(NameStrings.StopOffset).Value; } }

        /// <summary>The trace number (from 1) the marker reads.</summary>
        public int GetMarkerTrace(int index) {
            int trace = Convert.ToInt32(Array<IEnumParameterArray>("MarkerTraceEnum")[index].Value);
            return Math.Max(1, Math.Min(LogPlotMeasurement.TRACE_NUM, trace));
        }

        public MarkerFunctionType GetMarkerFunctionType(int index) {
            return (MarkerFunctionType)Array<IEnumParameterArray>(NameStrings.MarkerFunctionType)[index].Value;
        }

        public double GetBandLeft(int index) { return Band(NameStrings.MarkerBandLeft)[index].Value; }
        public double GetBandRight(int index) { return Band(NameStrings.MarkerBandRight)[index].Value; }

        public override double GetMarkerAbsXPosition(int index) { return _absX[index]; }

        /// <summary>The marker's level (dBc/Hz) on its trace at its offset.</summary>
        public override double GetMarkerAbsYPosition(int index) {
            return LevelAt(_meas.Trace(GetMarkerTrace(index) - 1), _absX[index]);
        }

        private double LevelAt(double[] trace, double offset) {
            if (trace.Length == 0) return double.NaN;
            int i = (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(Start, Stop, offset));
            return trace[Math.Max(0, Math.Min(trace.Length - 1, i))];
        }

        /// <summary>Places the marker at an offset frequency (the graph's drag), and shows its values.</summary>
        public override void SetMarkerAbsXPosition(int index, double offset) {
            _absX[index] = Math.Max(Start, Math.Min(Stop, offset));
            UpdateMarkers();
        }

        private bool IsDelta(int index) { return MarkerDepInfos.MarkerType.Delta.Equals(MarkerTypeDataArray[index].Value); }

        private double AbsFromX(int index) {
            double x = MarkerXDataArray[index].Value;
            if (!IsDelta(index)) return x;
            double reference = _absX[GetMarkerReference(index) - 1];
            switch ((DeltaMarkerScale)Array<IEnumParameterArray>(NameStrings.DeltaMarkerScale)[index].Value) {
                case DeltaMarkerScale.Logarithmic: case DeltaMarkerScale.Decade: case DeltaMarkerScale.DecadeSlope: return reference * Math.Pow(10, x);
                case DeltaMarkerScale.Octave: case DeltaMarkerScale.OctaveSlope: return reference * Math.Pow(2, x);
                default: return reference + x;
            }
        }

        /// <summary>Writes each marker's X (offset or delta) and Y (level, delta level or band function) from its position.</summary>
        public void UpdateMarkers() {
            if (_updating) return;
            _updating = true;
            try {
                for (int i = 0; i < MarkerCount; i++) {
                    double x = _absX[i], y = GetMarkerAbsYPosition(i);
                    if (IsDelta(i)) {
                        int r = GetMarkerReference(i) - 1;
                        double refY = GetMarkerAbsYPosition(r);
                        double decades = Math.Log10(_absX[i] / _absX[r]);
                        switch ((DeltaMarkerScale)Array<IEnumParameterArray>(NameStrings.DeltaMarkerScale)[i].Value) {
                            case DeltaMarkerScale.Logarithmic: case DeltaMarkerScale.Decade: x = decades; break;
                            case DeltaMarkerScale.DecadeSlope: x = decades; y = (y - refY) / decades; refY = 0; break;
                            case DeltaMarkerScale.Octave: x = decades / Math.Log10(2); break;
                            case DeltaMarkerScale.OctaveSlope: x = decades / Math.Log10(2); y = (y - refY) / x; refY = 0; break;
                            default: x = _absX[i] - _absX[r]; break;
                        }
                        y -= refY;
                    }
                    if (GetMarkerFunctionType(i) != MarkerFunctionType.Off)
                        y = BandFunction(i);
                    MarkerXDataArray[i].Value = x;
                    MarkerYDataArray[i].Value = double.IsNaN(y) ? 0 : y;
                }
            } finally {
                _updating = false;
            }
        }

        /// <summary>The marker's function over its band, from the trace's noise power density (both sidebands).</summary>
        private double BandFunction(int index) {
            double[] trace = _meas.Trace(GetMarkerTrace(index) - 1);
            double left = Math.Max(Start, GetBandLeft(index)), right = Math.Min(Stop, GetBandRight(index));
            if (trace.Length == 0 || right <= left) return double.NaN;
            double power = 0, fm = 0;
            int steps = 200;
            double ratio = Math.Pow(right / left, 1.0 / steps);
            for (int k = 0; k < steps; k++) {
                double f = left * Math.Pow(ratio, k + 0.5), df = left * Math.Pow(ratio, k) * (ratio - 1);
                double density = Math.Pow(10, LevelAt(trace, f) / 10);
                power += density * df;
                fm += density * f * f * df;
            }
            double carrier = m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            switch (GetMarkerFunctionType(index)) {
                case MarkerFunctionType.Residual: return Math.Sqrt(2 * fm);
                case MarkerFunctionType.Averaging: return 10 * Math.Log10(power / (right - left));
            }
            double radians = Math.Sqrt(2 * power);
            switch ((MarkerRmsNoiseType)Array<IEnumParameterArray>(NameStrings.MarkerRmsNoiseType)[index].Value) {
                case MarkerRmsNoiseType.PhaseRadians: return radians;
                case MarkerRmsNoiseType.TimeSec: return radians / (2 * Math.PI * Math.Max(1, carrier));
                case MarkerRmsNoiseType.dBc: return 10 * Math.Log10(2 * power);
                default: return radians * 180 / Math.PI;
            }
        }

        private int Selected { get { return GetSelectedMarker() - 1; } }

        private void PlaceSelected(int point) {
            int m = Selected;
            MarkerStateDataArray[m].Value = true;
            SetMarkerAbsXPosition(m, LogPlotMeasurement.ConvertIndexToFreq(Start, Stop, point));
        }

        private int CurrentPoint { get { return (int)Math.Round(LogPlotMeasurement.ConvertFreqToIndex(Start, Stop, _absX[Selected])); } }

        private static bool IsPeak(double[] t, int i) {
            return (i == 0 || t[i] >= t[i - 1]) && (i == t.Length - 1 || t[i] > t[i + 1]);
        }

        /// <summary>The selected marker to the highest point of its trace.</summary>
        public void PeakSpurSearch() {
            double[] t = _meas.Trace(GetMarkerTrace(Selected) - 1);
            if (t.Length == 0) return;
            int best = 0;
            for (int i = 1; i < t.Length; i++) if (t[i] > t[best]) best = i;
            PlaceSelected(best);
        }

        /// <summary>The selected marker to the highest peak below its present level.</summary>
        public void NextSpurSearch() {
            double[] t = _meas.Trace(GetMarkerTrace(Selected) - 1);
            if (t.Length == 0) return;
            double level = t[Math.Max(0, Math.Min(t.Length - 1, CurrentPoint))];
            int best = -1;
            for (int i = 0; i < t.Length; i++)
                if (IsPeak(t, i) && t[i] < level && (best < 0 || t[i] > t[best])) best = i;
            if (best >= 0) PlaceSelected(best);
        }

        /// <summary>The selected marker to the next peak right of it.</summary>
        public void NextSpurRight() { NextPeak(1); }

        /// <summary>The selected marker to the next peak left of it.</summary>
        public void NextSpurLeft() { NextPeak(-1); }

        private void NextPeak(int step) {
            double[] t = _meas.Trace(GetMarkerTrace(Selected) - 1);
            for (int i = CurrentPoint + step; i >= 0 && i < t.Length; i += step)
                if (IsPeak(t, i)) { PlaceSelected(i); return; }
        }

        /// <summary>The last trace a spur search was asked about.</summary>
        public int RawTrace { get; private set; }

        /// <summary>Spur searches run on a raw trace that holds data.</summary>
        public bool RawTraceSearch(int trace) {
            RawTrace = trace;
            int index = Math.Max(1, Math.Min(LogPlotMeasurement.TRACE_NUM, trace)) - 1;
            return TraceType.Raw.Equals(m_data.SafeGet<IEnumParameterArray>(NameStrings.TraceType)[index].Value) && _meas.Trace(index).Length > 0;
        }

        /// <summary>The message a spur key shows when its marker's trace is not a raw trace.</summary>
        public string Message { get; private set; }

        public void ShowMessageToMarkerTrace(int trace) {
            Message = "Spur search needs a raw trace: trace " + trace + " is not raw or holds no data";
        }
    }
}
