// Stand-in for the host's swept SA engine: sweeps the traces from the measurement's own settings
// (start/stop or zero span, points, RBW, attenuation, preamp, detector, trace type), keeps the
// markers on them and answers peak searches. No instrument: the input is the analyzer's own noise
// floor and its LO feedthrough at 0 Hz.
using System;
using System.Collections.Generic;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Spectrum;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.GPSA {
    public class GpsaEngine : IMarkerSource {
        private readonly IDataDictionary _data;
        private readonly List<SpectrumTrace> _traces = new List<SpectrumTrace>();
        private readonly List<EngineMarker> _markers = new List<EngineMarker>();
        private readonly Random _noise = new Random(1);
        private readonly int[] _averaged;
        private double[] _intermediate;

        public GpsaEngine(IDataDictionary data, int traceCount, int markerCount) {
            _data = data;
            for (int i = 0; i < traceCount; i++) _traces.Add(new SpectrumTrace(i + 1));
            for (int i = 0; i < markerCount; i++) _markers.Add(new EngineMarker(i + 1));
            _averaged = new int[traceCount];
            LimitHandler = new LimitHandler(data, this);
            // The limit functions (LimitUiFunctionality) reach the traces through the dictionary.
            data["GpsaEngine"] = this;
        }

        public int TraceCount { get { return _traces.Count; } }
        public IList<SpectrumTrace> Traces { get { return _traces; } }
        public IList<EngineMarker> Markers { get { return _markers; } }
        public LimitHandler LimitHandler { get; private set; }
        public int SweepCount { get; private set; }
        /// <summary>The input's level (dBm in the RBW) at a frequency, added to the noise floor; null: no input.</summary>
        public Func<double, double> Signal { get; set; }

        /// <summary>No smart noise source is attached to the stand-in.</summary>
        public bool SNSConnectedState { get { return false; } }
        public event EventHandler SNSConnected;
        public event EventHandler EEPROMReadComplete;
        public event EventHandler EEPROMReadFailure;
        public event EventHandler SweepCompleted;

        public void NoiseSourceTypeUpdate(NoiseSource.NoiseSourceType type) {
            IEnumParameter p = _data["NoiseSourceType"] as IEnumParameter;
            if (p != null) p.Value = type;
        }

        /// <summary>
        /// One sweep: every trace that updates gets new points, then the markers follow. A trace's x
        /// axis is the frequency shown (the frequency offset included); the input is measured at the
        /// analyzer's own frequency.
        /// </summary>
        public void Sweep() {
            double start = Freq("Start Frequency"), stop = Freq("Stop Frequency");
            bool zeroSpan = stop <= start;
            int n = System.Math.Max(1, Int("Sweep Points", 1001));
            double center = Freq("Center Frequency");
            double offset = Freq("Frequency Offset");
            IEnumParameterArray types = _data["Trace Type"] as IEnumParameterArray;
            IBooleanParameterArray updates = _data["Trace Update"] as IBooleanParameterArray;
            IEnumParameterArray maths = _data["TraceMath"] as IEnumParameterArray;
            int averages = System.Math.Max(1, Int("Average Number", 100));
            // Traces with trace math come last, so their operand traces hold this sweep's points.
            for (int pass = 0; pass < 2; pass++)
            for (int t = 0; t < _traces.Count; t++) {
                TraceMathMode math = maths != null ? (TraceMathMode)maths[t].Value : TraceMathMode.Off;
                if ((math != TraceMathMode.Off) != (pass == 1)) continue;
                if (updates != null && !updates[t].Value) continue;
                SpectrumTrace trace = _traces[t];
                double startX = zeroSpan ? 0 : start + offset, stopX = zeroSpan ? Time("Sweep Time") : stop + offset;
                // Each trace sees the input through its own detector, or the math of its operands.
                double[] fresh = new double[n];
                for (int i = 0; i < n; i++) {
                    double f = zeroSpan ? center : (n == 1 ? start : start + (stop - start) * i / (n - 1));
                    fresh[i] = math == TraceMathMode.Off ? Level(f, t) : MathAt(t, math, n == 1 ? startX : startX + (stopX - startX) * i / (n - 1));
                }
                TraceType type = types != null ? (TraceType)types[t].Value : TraceType.Clearwrite;
                bool restart = !trace.HasData || trace.Data.Length != n || trace.StartX != startX
                    || trace.StopX != stopX || trace.IsFreqDomain == zeroSpan;
                trace.IsFreqDomain = !zeroSpan;
                trace.StartX = startX;
                trace.StopX = stopX;
                if (restart || type == TraceType.Clearwrite) {
                    trace.Data = (double[])fresh.Clone();
                    _averaged[t] = 1;
                } else if (type == TraceType.Maxhold) {
                    for (int i = 0; i < n; i++) trace.Data[i] = System.Math.Max(trace.Data[i], fresh[i]);
                } else if (type == TraceType.Minhold) {
                    for (int i = 0; i < n; i++) trace.Data[i] = System.Math.Min(trace.Data[i], fresh[i]);
                } else if (type == TraceType.Average) {
                    int k = System.Math.Min(_averaged[t] + 1, averages);
                    for (int i = 0; i < n; i++) trace.Data[i] += (fresh[i] - trace.Data[i]) / k;
                    _averaged[t] = k;
                } else {
                    trace.Data = (double[])fresh.Clone();
                }
            }
            SweepCount++;
            UpdateTraceSpans(zeroSpan ? 0 : stop - start);
            UpdateMarkers();
            UpdatePeakList();
            SweepCompleted?.Invoke(this, EventArgs.Empty);
        }

        private double Level(double frequency, int trace) {
            double rbw = System.Math.Max(1, Freq("Resolution Band Width", 3e6));
            double atten = Rel("Mechanical Atten", 10);
            IBooleanParameter preamp = _data["Internal Preamp"] as IBooleanParameter;
            double noiseFigure = 24 + (atten - 10) - (preamp != null && preamp.Value ? 16 : 0);
            double noise = -174 + 10 * System.Math.Log10(rbw) + noiseFigure + DetectorOffset(trace);
            double x = frequency / rbw;
            double feedthrough = -15 - 40.0 * x * x / 4;      // Gaussian RBW shape in dB
            double linear = System.Math.Pow(10, noise / 10) + System.Math.Pow(10, feedthrough / 10)
                + (Signal != null ? System.Math.Pow(10, Signal(frequency) / 10) : 0);
            double scatter = (_noise.NextDouble() + _noise.NextDouble() - 1) * 2.5;
            // A reference level offset shifts every level shown (external gain or loss).
            return 10 * System.Math.Log10(linear) + scatter + Rel("ReferenceLevelOffset", 0);
        }

        // Level of a trace that holds no power (an empty operand, a power difference at or below zero).
        private const double NoSignal = -200;

        /// <summary>
        /// A math trace's point at x from its operand traces: power difference or sum (in mW), log
        /// offset (operand 1 plus the offset) or log difference (operand 1 less operand 2, plus the
        /// reference). An operand trace without data holds no power.
        /// </summary>
        private double MathAt(int trace, TraceMathMode math, double x) {
            double a = Operand("TraceMathOperand1", trace, x), b = Operand("TraceMathOperand2", trace, x);
            switch (math) {
                case TraceMathMode.OpMinusOp: return Dbm(Mw(a) - Mw(b));
                case TraceMathMode.OpPlusOp: return Dbm(Mw(a) + Mw(b));
                case TraceMathMode.OpPlusOffsetLog: return a + Element("TraceMathLogOffset", trace);
                case TraceMathMode.OpMinusOpLog: return a - b + Element("TraceMathLogReference", trace);
                default: return a;
            }
        }

        private double Operand(string name, int trace, double x) {
            IEnumParameterArray operands = _data[name] as IEnumParameterArray;
            SpectrumTrace t = operands != null ? TraceOf((int)(WhichTrace)operands[trace].Value + 1) : null;
            return t != null && t.HasData ? t.YAt(x) : NoSignal;
        }

        private double Element(string name, int index) {
            IDoubleParameterArray values = _data[name] as IDoubleParameterArray;
            return values != null ? values[index].Value : 0;
        }

        private static double Mw(double dbm) { return System.Math.Pow(10, dbm / 10); }

        private static double Dbm(double mw) { return mw > Mw(NoSignal) ? 10 * System.Math.Log10(mw) : NoSignal; }

        public double YAt(int traceNumber, double x) {
            SpectrumTrace t = TraceOf(traceNumber);
            return t == null ? double.NaN : t.YAt(x);
        }

        /// <summary>The x of the highest point within lo..hi above the threshold, or null.</summary>
        public double? FindPeak(int traceNumber, double lo, double hi, PeakCriteria criteria) {
            SpectrumTrace t = TraceOf(traceNumber);
            if (t == null || !t.HasData) return null;
            int best = -1;
            for (int i = 0; i < t.Data.Length; i++) {
                double x = t.XAt(i);
                if (x < lo || x > hi || t.Data[i] < criteria.Threshold) continue;
                if (best < 0 || t.Data[i] > t.Data[best]) best = i;
            }
            return best < 0 ? (double?)null : t.XAt(best);
        }

        /// <summary>
        /// The next peak from x: direction 0 gives the highest peak lower than y, -1 the nearest peak
        /// to the left, 1 the nearest to the right. A peak rises by the excursion on both sides and
        /// stands above the threshold.
        /// </summary>
        public double? FindNextPeak(int traceNumber, double x, double y, int direction, PeakCriteria criteria) {
            SpectrumTrace t = TraceOf(traceNumber);
            if (t == null || !t.HasData) return null;
            int from = t.IndexOf(x);
            int found = -1;
            foreach (int p in Peaks(t, criteria)) {
                if (direction == 0) {
                    if (t.Data[p] < y && p != from && (found < 0 || t.Data[p] > t.Data[found])) found = p;
                } else if (direction < 0) {
                    if (p < from && (found < 0 || p > found)) found = p;
                } else {
                    if (p > from && (found < 0 || p < found)) found = p;
                }
            }
            return found < 0 ? (double?)null : t.XAt(found);
        }

        public double? FindMinimum(int traceNumber) {
            SpectrumTrace t = TraceOf(traceNumber);
            if (t == null || !t.HasData) return null;
            int best = 0;
            for (int i = 1; i < t.Data.Length; i++) if (t.Data[i] < t.Data[best]) best = i;
            return t.XAt(best);
        }

        /// <summary>Trace n (from 1) as a file holds it: "start,stop", then its values, one a line.</summary>
        public string WriteTrace(int number) {
            SpectrumTrace t = _traces[number - 1];
            System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            text.AppendLine(t.StartX.ToString("R", c) + "," + t.StopX.ToString("R", c));
            foreach (double v in t.Data)
                text.AppendLine(v.ToString("R", c));
            return text.ToString();
        }

        /// <summary>Reads trace n (from 1) as WriteTrace writes it.</summary>
        public void ReadTrace(int number, string text) {
            System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[] span = lines[0].Split(',');
            double[] data = new double[lines.Length - 1];
            for (int i = 1; i < lines.Length; i++)
                data[i - 1] = double.Parse(lines[i], c);
            SpectrumTrace t = _traces[number - 1];
            t.StartX = double.Parse(span[0], c);
            t.StopX = double.Parse(span[1], c);
            t.Data = data;
        }

        public void ClearTrace(int index) {
            if (index < 0 || index >= _traces.Count) return;
            _traces[index].Data = new double[0];
            _averaged[index] = 0;
        }

        public void CopyTrace(int from, int to) {
            if (from < 0 || from >= _traces.Count) return;
            SpectrumTrace a = _traces[from], b = _traces[to];
            b.Data = (double[])a.Data.Clone();
            b.StartX = a.StartX;
            b.StopX = a.StopX;
            b.IsFreqDomain = a.IsFreqDomain;
        }

        public void ExchangeTraces(int a, int b) {
            SpectrumTrace ta = _traces[a], tb = _traces[b];
            double[] d = ta.Data; double s = ta.StartX, e = ta.StopX; bool fd = ta.IsFreqDomain;
            ta.Data = tb.Data; ta.StartX = tb.StartX; ta.StopX = tb.StopX; ta.IsFreqDomain = tb.IsFreqDomain;
            tb.Data = d; tb.StartX = s; tb.StopX = e; tb.IsFreqDomain = fd;
        }

        public void SaveIntermediate() {
            _intermediate = (double[])_traces[0].Data.Clone();
        }

        public void ClearIntermediate() {
            _intermediate = null;
        }

        /// <summary>
        /// Reads each marker's mode, trace and x from the marker group's parameters and sets its y
        /// from the trace; the X readout is the marker's X (a delta marker's distance from its reference).
        /// </summary>
        public void UpdateMarkers() {
            IEnumParameterArray modes = _data["MarkerMode"] as IEnumParameterArray;
            IIntParameterArray traces = _data["MarkerTraceNum"] as IIntParameterArray;
            IDoubleParameterArray xs = _data["MarkerXPos"] as IDoubleParameterArray;
            IDoubleParameterArray readouts = _data["MarkerXAnnot"] as IDoubleParameterArray;
            for (int i = 0; i < _markers.Count; i++) {
                EngineMarker m = _markers[i];
                m.On = modes != null && !Equals(modes[i].Value, Agilent.SA.InstInterfaces.MarkerMode.Off);
                SpectrumTrace t = TraceOf(traces != null ? traces[i].Value : 1) ?? _traces[0];
                m.Trace = t;
                m.X = xs != null ? MarkerGroup.AbsoluteX(_data, i) : 0;
                m.Y = t.YAt(m.X);
                if (readouts != null && xs != null && i < readouts.Size) readouts[i].Value = xs[i].Value;
            }
            Spectrum.MarkerTableUtil.TableYUpdateMarkerY(_data, this);
        }

        // Each trace's x span: the frequency span, or 0 in zero span (time domain).
        private void UpdateTraceSpans(double span) {
            IDoubleParameterArray spans = _data["TraceSpan"] as IDoubleParameterArray;
            if (spans == null) return;
            for (int i = 0; i < spans.Size && i < _traces.Count; i++)
                if (_traces[i].HasData) spans[i].Value = _traces[i].IsFreqDomain ? span : 0;
        }

        /// <summary>
        /// The peak table: the peaks of the selected trace (by the peak search's excursion and
        /// threshold) sorted as the peak sort asks, each with its distance to the chosen limit line;
        /// rows without a peak hold NaN.
        /// </summary>
        public void UpdatePeakList() {
            IDoubleParameterArray xs = _data["PeakListX"] as IDoubleParameterArray;
            IDoubleParameterArray ys = _data["PeakListY"] as IDoubleParameterArray;
            IDoubleParameterArray deltas = _data["PeakListDeltaLimit"] as IDoubleParameterArray;
            if (xs == null || ys == null) return;
            IIntParameter selected = _data["SelectedTrace"] as IIntParameter;
            SpectrumTrace t = TraceOf(selected != null ? selected.Value : 1) ?? _traces[0];
            IRelativeAmplitudeParameter excursion = _data["PeakExcursion"] as IRelativeAmplitudeParameter;
            IAmplitudeParameter threshold = _data["PeakThreshold"] as IAmplitudeParameter;
            IBooleanParameter thresholdOn = _data["PeakThresholdOn"] as IBooleanParameter;
            PeakCriteria criteria = new PeakCriteria {
                Excursion = excursion != null ? excursion.Value : 6,
                Threshold = threshold != null && (thresholdOn == null || thresholdOn.Value) ? threshold.Value : double.NegativeInfinity
            };
            List<int> peaks = t.HasData ? new List<int>(Peaks(t, criteria)) : new List<int>();
            IEnumParameter sort = _data["PeakSort"] as IEnumParameter;
            if (sort == null || !Equals(sort.Value, PkSortType.PkSortFreq))
                peaks.Sort((a, b) => t.Data[b].CompareTo(t.Data[a]));
            for (int i = 0; i < xs.Size; i++) {
                bool has = i < peaks.Count;
                xs[i].Value = has ? t.XAt(peaks[i]) : double.NaN;
                ys[i].Value = has ? t.Data[peaks[i]] : double.NaN;
                if (deltas != null && i < deltas.Size)
                    deltas[i].Value = has ? t.Data[peaks[i]] - LimitHandler.LimitAt(DeltaLimitIndex(), t.XAt(peaks[i])) : double.NaN;
            }
        }

        private int DeltaLimitIndex() {
            IEnumParameter line = _data["DeltaLimitLine"] as IEnumParameter;
            return line != null ? System.Convert.ToInt32(line.Value) : 0;
        }

        // Local maxima that fall by the excursion on both sides before a higher point, above the threshold.
        private static IEnumerable<int> Peaks(SpectrumTrace t, PeakCriteria criteria) {
            double[] d = t.Data;
            for (int i = 0; i < d.Length; i++) {
                if (d[i] < criteria.Threshold) continue;
                if ((i > 0 && d[i - 1] > d[i]) || (i < d.Length - 1 && d[i + 1] >= d[i])) continue;
                if (Falls(d, i, -1, criteria.Excursion) && Falls(d, i, 1, criteria.Excursion)) yield return i;
            }
        }

        private static bool Falls(double[] d, int peak, int step, double excursion) {
            for (int j = peak + step; j >= 0 && j < d.Length; j += step) {
                if (d[j] > d[peak]) return false;
                if (d[peak] - d[j] >= excursion) return true;
            }
            return excursion <= 0;
        }

        /// <summary>The selected marker's readout, "Mkr1 1 GHz -20.00 dBm" (a delta marker's "\u0394Mkr1" with its distance
        /// and level from its reference), or null while it is off.</summary>
        public string MarkerReadout() {
            IIntParameter selected = _data["SelectedMarker"] as IIntParameter;
            IIntParameterArray refs = _data["MarkerRef"] as IIntParameterArray;
            IDoubleParameterArray xs = _data["MarkerXPos"] as IDoubleParameterArray;
            int i = selected != null ? selected.Value - 1 : 0;
            EngineMarker m = i >= 0 && i < _markers.Count ? _markers[i] : null;
            if (m == null || !m.On || double.IsNaN(m.Y) || xs == null) return null;
            bool delta = Equals((_data["MarkerMode"] as IEnumParameterArray)[i].Value, Agilent.SA.InstInterfaces.MarkerMode.Delta);
            EngineMarker r = delta && refs != null ? _markers[refs[i].Value - 1] : null;
            string unit = ((SpectrumTrace)m.Trace).IsFreqDomain ? "Hz" : "s";
            return (delta ? "\u0394Mkr" : "Mkr") + m.Number + " " + Keysight.SA.Data.UnitFormat.Format(xs[i].Value, unit) + "  "
                + (delta ? (m.Y - r.Y).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dB" : m.Y.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " dBm");
        }

        /// <summary>The markers that are on, for the display: number, position and level.</summary>
        public IEnumerable<GraphMarker> GetMarkers() {
            foreach (EngineMarker m in _markers)
                if (m.On && !double.IsNaN(m.Y)) yield return new GraphMarker { Label = m.Number.ToString(), X = m.X, Y = m.Y };
        }

        private SpectrumTrace TraceOf(int number) {
            return number >= 1 && number <= _traces.Count ? _traces[number - 1] : null;
        }

        private double DetectorOffset(int trace) {
            IEnumParameterArray detectors = _data["Detector"] as IEnumParameterArray;
            if (detectors == null) return 0;
            switch ((Detector)detectors[trace].Value) {
                case Detector.Peak:
                case Detector.PosPeak:
                case Detector.Positive:
                case Detector.Normal: return 5;
                case Detector.NegativePeak: return -8;
                case Detector.Average:
                case Detector.Rms: return 0;
                default: return -2.5;
            }
        }

        private double Freq(string name, double otherwise = 0) {
            IFrequencyParameter p = _data[name] as IFrequencyParameter;
            return p != null ? p.Value : otherwise;
        }

        private double Time(string name) {
            ITimeParameter p = _data[name] as ITimeParameter;
            return p != null ? p.Value : 0;
        }

        private double Rel(string name, double otherwise) {
            IRelativeAmplitudeParameter p = _data[name] as IRelativeAmplitudeParameter;
            return p != null ? p.Value : otherwise;
        }

        private int Int(string name, int otherwise) {
            IIntParameter p = _data[name] as IIntParameter;
            return p != null ? p.Value : otherwise;
        }
    }
}
