// Stand-in for the host's log plot (phase noise) measurement: the swept measurement's settings plus
// the log plot's own. Its traces are the single-sideband phase noise of the signal at the carrier
// frequency, worked out over the start to stop offsets (points evenly spaced in log frequency) from a
// close-in 1/f^3 and a 1/f^2 slope (flat inside 1 kHz, the synthesizer's loop bandwidth), both rising with the carrier frequency, over the analyzer's noise
// floor at the carrier's level (10 dB under the reference level) and attenuation; the smoothed trace
// averages the raw one over the set smoothing aperture, and a spur table lists the raw trace's peaks
// above the threshold. The carrier power (none, -200 dBm, until measured) is the carrier's level,
// measured as the screen takes each result, as the sweep that follows it would.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.LogPlot {
    public class LogPlotMeasurement : GPSAMeasurement {
        public const int DISPLAY_POINTS = 601;
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = 12;

        private readonly object _syncRoot = new object();

        public LogPlotMeasurement() {
            IDataDictionary d = DataDictionary;
            Double(d, "YRefValue", -20, -250, 250);
            // The log plot's measurement bar names the free run trigger FreeRun.
            Enum(d, "TriggerSource", Agilent.SA.Types.TriggerSource.FreeRun);
            Enum(d, "YRefPosition", YRefPosition.Top);
            Amp(d, NameStrings.CarrierPower, -200, -200, 30);
            Freq(d, NameStrings.StartOffset, 10, 1, 40e9);
            Freq(d, NameStrings.StopOffset, 10e6, 10, 40e9);
            Freq(d, NameStrings.MultiplierHandler, 0, double.MinValue, double.MaxValue);
            Freq(d, NameStrings.AmRejectionOffset, 1e3, 0, 40e9);
            Bool(d, NameStrings.ResultsUpdated, false);
            Int(d, NameStrings.SelectedTrace, 1, 1, TRACE_NUM);
            Int(d, NameStrings.RefTrace, 1, 1, TRACE_NUM);
            Int(d, NameStrings.FromTrace, 1, 1, TRACE_NUM);
            Int(d, NameStrings.ToTrace, 2, 1, TRACE_NUM);
            Int(d, NameStrings.TracePointsUI, DISPLAY_POINTS, 2, 10001);
            Double(d, NameStrings.Smoothing, 4, 0, 16);
            Rel(d, NameStrings.Threshold, 10, 0, 100);
            Bool(d, "DirtyMarker", false);
            Bool(d, NameStrings.DecadeTable, false);
            Bool(d, NameStrings.SpurTable, false);
            Bool(d, NameStrings.MarkerTable, false);
            Bool(d, NameStrings.Cancellation, false);
            Bool(d, NameStrings.EnableAMRejection, false);
            Bool(d, NameStrings.Overdrive, false);
            Bool(d, NameStrings.AllowZeroAtten, false);
            Bool(d, "SignalTracking", false);
            Enum(d, NameStrings.MeasType, MeasType.PhaseNoise);
            d["ResultTraceArray"] = new ListParameterArray("ResultTraceArray", TRACE_NUM, typeof(double), () => new DoubleParameter());
            EnumParameterArray traceTypes = new EnumParameterArray(NameStrings.TraceType, TRACE_NUM, typeof(TraceType), TraceType.Raw);
            d[NameStrings.TraceType] = traceTypes;
            SetEach(traceTypes, TraceType.Raw, TraceType.Overlay, TraceType.Blank);
            d[NameStrings.SpuriousOffsetFrequencyList] = new ListParameter(NameStrings.SpuriousOffsetFrequencyList, typeof(double), new FrequencyParameter());
            d[NameStrings.SpuriousPowerList] = new ListParameter(NameStrings.SpuriousPowerList, typeof(double), new DoubleParameter());
            d[NameStrings.SpuriousJitterList] = new ListParameter(NameStrings.SpuriousJitterList, typeof(double), new DoubleParameter());
            // The markers: state, type, offset, level, trace, function and band.
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
                states[m].AfterValueChanged += (s, e) => {
                    if (states[m].Value && MarkerDepInfos.MarkerType.Off.Equals(types[m].Value)) types[m].Value = MarkerDepInfos.MarkerType.Normal;
                    if (!states[m].Value) types[m].Value = MarkerDepInfos.MarkerType.Off;
                };
            }
            d["MarkerXValue"] = new MarkerOffsetParameterArray("MarkerXValue", MARKER_NUM, 1e3, 0, 40e9);
            // The markers' levels relative to the carrier: the screen writes their unit (dBc/Hz, dB, ...) after them.
            AmplitudeParameterArray levels = new AmplitudeParameterArray("MarkerYValue", MARKER_NUM, 0, -1000, 1000);
            for (int m = 0; m < MARKER_NUM; m++) { levels[m].Unit = string.Empty; levels[m].FormatString = "{0:F2}"; }
            d["MarkerYValue"] = levels;
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.TRACE_1);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MARKER_NUM, 1, 1, MARKER_NUM);
            Int(d, "SelectedMarker", 1, 1, MARKER_NUM);
            d[NameStrings.DeltaMarkerScale] = new EnumParameterArray(NameStrings.DeltaMarkerScale, MARKER_NUM, typeof(DeltaMarkerScale), DeltaMarkerScale.Absolute);
            d[NameStrings.MarkerRmsNoiseType] = new EnumParameterArray(NameStrings.MarkerRmsNoiseType, MARKER_NUM, typeof(MarkerRmsNoiseType), MarkerRmsNoiseType.PhaseDegree);
            d[NameStrings.MarkerFunctionType] = new EnumParameterArray(NameStrings.MarkerFunctionType, MARKER_NUM, typeof(MarkerFunctionType), MarkerFunctionType.Off);
            d[NameStrings.MarkerBandSpan] = new FrequencyParameterArray(NameStrings.MarkerBandSpan, MARKER_NUM, 1e3, 0, 40e9);
            d[NameStrings.MarkerBandLeft] = new FrequencyParameterArray(NameStrings.MarkerBandLeft, MARKER_NUM, 500, 0, 40e9);
            d[NameStrings.MarkerBandRight] = new FrequencyParameterArray(NameStrings.MarkerBandRight, MARKER_NUM, 1.5e3, 0, 40e9);
            MarkerDataHandler = new LogPlotMarkerDataHandler(this);
            RememberPresets();
            foreach (string name in new[] { NameStrings.StartOffset, NameStrings.StopOffset, "ReferenceLevel", NameStrings.Smoothing,
                                            NameStrings.Threshold, NameStrings.MeasType, "Center Frequency", "Mechanical Atten" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
            for (int i = 0; i < TRACE_NUM; i++)
                traceTypes[i].AfterValueChanged += (s, e) => Measure();
            IBooleanParameter updated = (IBooleanParameter)d[NameStrings.ResultsUpdated];
            updated.AfterValueChanged += (s, e) => { if (!updated.Value) MeasureCarrierPower(); };
            Measure();
        }

        public new object SyncRoot { get { return _syncRoot; } }
        public LogPlotMarkerDataHandler MarkerDataHandler { get; private set; }

        private IDataDictionary D { get { return DataDictionary; } }
        private double Value(string name) { return ((IDoubleParameter)D[name]).Value; }

        /// <summary>The point index (fractional) of an offset frequency on a trace that spans start to stop in log frequency.</summary>
        public static double ConvertFreqToIndex(double startOffset, double stopOffset, double frequency) {
            return (DISPLAY_POINTS - 1) * Math.Log10(frequency / startOffset) / Math.Log10(stopOffset / startOffset);
        }

        /// <summary>The offset frequency of a point index.</summary>
        public static double ConvertIndexToFreq(double startOffset, double stopOffset, double index) {
            return startOffset * Math.Pow(stopOffset / startOffset, index / (DISPLAY_POINTS - 1));
        }

        /// <summary>The single-sideband phase noise (dBc/Hz) at an offset, over the analyzer's floor (or the floor alone).</summary>
        private double PhaseNoise(double offset, bool floorOnly) {
            double carrier = ((IFrequencyParameter)D["Center Frequency"]).Value;
            double atten = D["Mechanical Atten"] is IRelativeAmplitudeParameter a ? a.Value : 10;
            double floor = -174 + 10 + atten - (Value("ReferenceLevel") - 10);
            double scale = 20 * Math.Log10(Math.Max(1e6, carrier) / 1e9);
            double closeIn = -80 + scale - 30 * Math.Log10(offset / 100);
            double slope = -100 + scale - 20 * Math.Log10(Math.Max(offset, 1e3) / 10e3);
            double power = Math.Pow(10, floor / 10);
            if (!floorOnly)
                power += Math.Pow(10, closeIn / 10) + Math.Pow(10, slope / 10);
            return 10 * Math.Log10(power);
        }

        /// <summary>Takes the traces over the set offsets, each as its trace type says, and the spur table.</summary>
        public void Measure() {
            lock (_syncRoot) {
                double start = Value(NameStrings.StartOffset), stop = Value(NameStrings.StopOffset);
                if (!(stop > start) || start <= 0)
                    return;
                bool danl = MeasType.DANLFloor.Equals(((IEnumParameter)D[NameStrings.MeasType]).Value);
                double[] raw = new double[DISPLAY_POINTS];
                for (int i = 0; i < raw.Length; i++) {
                    double f = ConvertIndexToFreq(start, stop, i);
                    // A spur at each decade's 5, and a small ripple from point to point (the raw trace's noise).
                    double spur = Math.Abs(Math.Log10(f / 5) % 1) < 0.004 ? 25 : 0;
                    raw[i] = PhaseNoise(f, danl) + spur + 0.8 * Math.Sin(i * 2.3);
                }
                int aperture = (int)Math.Round(Value(NameStrings.Smoothing) / 100 * DISPLAY_POINTS / 2);
                double[] smoothed = new double[raw.Length];
                for (int i = 0; i < raw.Length; i++) {
                    int lo = Math.Max(0, i - aperture), hi = Math.Min(raw.Length - 1, i + aperture);
                    double sum = 0;
                    for (int k = lo; k <= hi; k++) sum += raw[k];
                    smoothed[i] = sum / (hi - lo + 1);
                }
                IListParameterArray traces = (IListParameterArray)D["ResultTraceArray"];
                IEnumParameterArray types = (IEnumParameterArray)D[NameStrings.TraceType];
                for (int t = 0; t < TRACE_NUM; t++) {
                    object type = types[t].Value;
                    if (TraceType.Raw.Equals(type))
                        traces[t].Value = new LogPlotListValue(raw, start, stop, danl);
                    else if (TraceType.Overlay.Equals(type))
                        traces[t].Value = new LogPlotListValue(smoothed, start, stop, danl);
                    else if (TraceType.Blank.Equals(type))
                        traces[t].Value = new LogPlotListValue(new double[0], start, stop, danl);
                }
                FindSpurs(raw, smoothed, start, stop);
                MarkerDataHandler.UpdateMarkers();
                ((IBooleanParameter)D[NameStrings.ResultsUpdated]).Value = true;
            }
        }

        /// <summary>The carrier power: the input carrier's level, 10 dB under the reference level.</summary>
        private void MeasureCarrierPower() {
            ((IDoubleParameter)D[NameStrings.CarrierPower]).Value = Value("ReferenceLevel") - 10;
        }

        private void FindSpurs(double[] raw, double[] smoothed, double start, double stop) {
            double threshold = Value(NameStrings.Threshold);
            double carrier = ((IFrequencyParameter)D["Center Frequency"]).Value;
            List<object> freqs = new List<object>(), powers = new List<object>(), jitters = new List<object>();
            for (int i = 1; i < raw.Length - 1; i++) {
                if (raw[i] - smoothed[i] > threshold && raw[i] >= raw[i - 1] && raw[i] >= raw[i + 1]) {
                    double f = ConvertIndexToFreq(start, stop, i);
                    // A spur's power in dBc over one hertz of the trace, and its jitter: 2 sqrt(10^(P/10)) / (2 pi fc) seconds.
                    freqs.Add(f);
                    powers.Add(raw[i]);
                    jitters.Add(Math.Sqrt(2 * Math.Pow(10, raw[i] / 10)) / (2 * Math.PI * Math.Max(1, carrier)));
                }
            }
            ((IDataObject)D[NameStrings.SpuriousOffsetFrequencyList]).Value = freqs;
            ((IDataObject)D[NameStrings.SpuriousPowerList]).Value = powers;
            ((IDataObject)D[NameStrings.SpuriousJitterList]).Value = jitters;
        }

        /// <summary>The trace (from 0) as levels, or none.</summary>
        public double[] Trace(int index) {
            ParameterList list = ((IListParameterArray)D["ResultTraceArray"])[index].Value;
            return list == null ? new double[0] : list.ToArray<double>();
        }

        /// <summary>Auto Tune: the carrier is found at the strongest signal; here it lies 10 dB under the reference level.</summary>
        public void AutoTune() {
            Measure();
        }

        /// <summary>Sets the attenuation so that the carrier at its power sits 10 dB under the mixer's compression (-10 dBm).</summary>
        public void PreAdjustAttenForMinClip() {
            IRelativeAmplitudeParameter atten = D["Mechanical Atten"] as IRelativeAmplitudeParameter;
            if (atten != null)
                atten.Value = Math.Max(0, Math.Min(70, 2 * Math.Ceiling((Value(NameStrings.CarrierPower) + 10) / 2)));
        }

        /// <summary>Copies the From trace into the To trace, which then holds it (its type becomes the reference view).</summary>
        public void CopyTrace() {
            int from = ((IIntParameter)D[NameStrings.FromTrace]).Value - 1, to = ((IIntParameter)D[NameStrings.ToTrace]).Value - 1;
            if (from == to) return;
            IListParameterArray traces = (IListParameterArray)D["ResultTraceArray"];
            ((IEnumParameterArray)D[NameStrings.TraceType])[to].Value = TraceType.RefP;
            traces[to].Value = traces[from].Value;
            ((IBooleanParameter)D[NameStrings.ResultsUpdated]).Value = true;
        }

        /// <summary>Exchanges the From and To traces and their types.</summary>
        public void ExchangeTrace() {
            int from = ((IIntParameter)D[NameStrings.FromTrace]).Value - 1, to = ((IIntParameter)D[NameStrings.ToTrace]).Value - 1;
            if (from == to) return;
            IListParameterArray traces = (IListParameterArray)D["ResultTraceArray"];
            IEnumParameterArray types = (IEnumParameterArray)D[NameStrings.TraceType];
            ParameterList a = traces[from].Value, b = traces[to].Value;
            object typeA = types[from].Value, typeB = types[to].Value;
            traces[from].Value = b;
            traces[to].Value = a;
            types[from].Value = typeB;
            types[to].Value = typeA;
            ((IBooleanParameter)D[NameStrings.ResultsUpdated]).Value = true;
        }
    }
}
