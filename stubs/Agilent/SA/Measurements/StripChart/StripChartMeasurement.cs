// Stand-in for the host's strip chart measurement: the swept measurement's settings plus the strip
// chart's own. While it runs, each measurement time gives one point a detector: the receiver noise
// in the resolution bandwidth at the set attenuation, detected as peak, quasi-peak and EMI average
// over that interval, appended to each detector's trace and shown as its current and max power.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.StripChart {
    public class StripChartMeasurement : GPSAMeasurement {
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = MarkerGroup.Count;

        private readonly object _syncRoot = new object();
        /// <summary>
        /// The fixed seed makes every run replay the same pseudo-random sequence. The chart's
        /// points are therefore synthetic receiver noise, not power measured at the input as a real
        /// strip chart would show.
        /// </summary>
        private readonly Random _noise = new Random(1);
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        public StripChartMeasurement() {
            IDataDictionary d = DataDictionary;
            // The strip chart's measurement bar names the free run trigger FreeRun.
            Enum(d, "TriggerSource", TriggerSource.FreeRun);
            Time(d, Names.MeasTime, 0.1, 0.001, 10);
            Time(d, NameStrings.XRefLevel, 0, -3600, 0);
            Time(d, NameStrings.XScalePerDiv, 1, 0.01, 360);
            Time(d, NameStrings.SchMaxDuration, 60, 1, 3600);
            Int(d, NameStrings.AcqPoints, 1, 1, 1000);
            Int(d, NameStrings.TotalSegment, 0, 0, int.MaxValue);
            Int(d, NameStrings.SelectedTrace, 1, 1, TRACE_NUM);
            Int(d, NameStrings.MarkerZoomNum, 0, 0, 100);
            Bool(d, NameStrings.IsStop, false);
            Bool(d, NameStrings.StripChartCont, true);
            Bool(d, NameStrings.ExpandMeter, false);
            Bool(d, NameStrings.FullScale, false);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "RbwMode", true);
            Bool(d, "PerMHzState", false);
            Bool(d, "FullScreen", false);
            Bool(d, "CoupleMarkers", false);
            Bool(d, DataNames.ScreenAnnotState, true);
            Enum(d, NameStrings.SCHExportSelectedTrace, SCHTraceWAll.One);
            Enum(d, NameStrings.SCHImportSelectedTrace, SCHTraceWOAll.Trace1);
            Enum(d, NameStrings.SCHExportSelectedAmptdCorr, SCHAmptdCorr.One);
            Enum(d, NameStrings.SCHImportSelectedAmptdCorr, SCHAmptdCorr.One);
            Enum(d, "SCHImportDataType", StripChartImportExportDataType.Trace);
            Enum(d, "StripChartExportDataType", StripChartImportExportDataType.Trace);
            Enum(d, "Emi Import Amptd Corr Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            d[NameStrings.DataTrace] = new SAListParameterArray<float>(NameStrings.DataTrace, TRACE_NUM);
            d[NameStrings.CurrentSegment] = new IntParameterArray(NameStrings.CurrentSegment, TRACE_NUM, 0, 0, int.MaxValue);
            d[Names.BargraphState] = new BooleanParameterArray(Names.BargraphState, TRACE_NUM, true);
            d[Names.BargraphDetector] = new EnumParameterArray(Names.BargraphDetector, TRACE_NUM, typeof(Detector), Detector.Peak);
            SetEach((IParameterArray)d[Names.BargraphDetector], Detector.Peak, Detector.QuasiPeak, Detector.EmiAverage);
            d[Names.CurrDetectorPower] = new AmplitudeParameterArray(Names.CurrDetectorPower, TRACE_NUM, -200, -400, 400);
            d[Names.MaxDetectorPower] = new AmplitudeParameterArray(Names.MaxDetectorPower, TRACE_NUM, -200, -400, 400);
            d[Names.MaxDetectorPowerFreq] = new FrequencyParameterArray(Names.MaxDetectorPowerFreq, TRACE_NUM, 0, 0, 1e12);
            d[Names.BargraphLimitDisplay] = new BooleanParameterArray(Names.BargraphLimitDisplay, TRACE_NUM, false);
            d[Names.BargraphLimitAmplitude] = new AmplitudeParameterArray(Names.BargraphLimitAmplitude, TRACE_NUM, 0, -400, 400);
            // The markers: state, type, position in time, level, trace and reference.
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
            }
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MARKER_NUM, 0, -3600, 0);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MARKER_NUM, 0, -3600, 0);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MARKER_NUM, -200, -400, 400);
            d[NameStrings.MarkerYScpi] = new AmplitudeParameterArray(NameStrings.MarkerYScpi, MARKER_NUM, -200, -400, 400);
            d[DataNames.MarkerY] = new MarkerYParameterArray(DataNames.MarkerY, MARKER_NUM, -200, -400, 400);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.General);
            // Each marker's reference is the next one (the last one's the first); a marker turned Delta turns its reference
            // marker on at its time, on its trace.
            IntParameterArray references = new IntParameterArray("ReferenceTo", MARKER_NUM, 1, 1, MARKER_NUM);
            d["ReferenceTo"] = references;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                references[m].Value = (m + 1) % MARKER_NUM + 1;
                types[m].AfterValueChanged += (s, e) => {
                    int r = references[m].Value - 1;
                    if (!MarkerDepInfos.MarkerType.Delta.Equals(types[m].Value) || r == m) return;
                    ((IParameterArray)d["MarkerTraceEnum"])[r].Value = ((IParameterArray)d["MarkerTraceEnum"])[m].Value;
                    ((IDoubleParameterArray)d["MarkerXValue"])[r].Value = ((IDoubleParameterArray)d["MarkerXValue"])[m].Value;
                    types[r].Value = MarkerDepInfos.MarkerType.Normal;
                };
            }
            Int(d, "SelectedMarker", 1, 1, MARKER_NUM);
            // The immediate actions of the strip chart's panels.
            d[NameStrings.StartStop] = new ImmediateAction(NameStrings.StartStop, new Action<bool>(stop => ((IBooleanParameter)d[NameStrings.IsStop]).Value = stop));
            d[NameStrings.ClearTrace] = new ImmediateAction(NameStrings.ClearTrace, new Action<int>(trace => ClearTrace(trace - 1)));
            d[NameStrings.ClearAllTraces] = new ImmediateAction(NameStrings.ClearAllTraces, new Action(ClearTraces));
            d[NameStrings.MarkerZoom] = new ImmediateAction(NameStrings.MarkerZoom, new Action<object>(m => ZoomTo(Agilent.SA.Graph.MarkerNumber.Of(m))));
            d[NameStrings.PrevMarkerZoom] = new ImmediateAction(NameStrings.PrevMarkerZoom, new Action<object>(m => ZoomOut(Agilent.SA.Graph.MarkerNumber.Of(m))));
            d[NameStrings.MarkerZoomOff] = new ImmediateAction(NameStrings.MarkerZoomOff, new Action<object>(m => ZoomOff(Agilent.SA.Graph.MarkerNumber.Of(m))));
            MarkerDataHandler = new StripChartMarkerDataHandler(this);
            PeakSearchStateFactory = new StripChartPeakSearch(this);
            // The Peak Search panel's Next Peak and Min Search, with the selected marker.
            d["m_nextPeak"] = new ImmediateAction("m_nextPeak", new Action<object>(m => PeakSearchStateFactory.NextPeak(Agilent.SA.Graph.MarkerNumber.Of(m))));
            d["m_minSearch"] = new ImmediateAction("m_minSearch", new Action<object>(m => PeakSearchStateFactory.MinSearch(Agilent.SA.Graph.MarkerNumber.Of(m))));
            MarkerToStateFactory = new StripChartMarkerTo(this);
            LimitHandler = new StripChartLimitHandler(d);
            GpsaParameters.RememberPresets(d);
            ITimeParameter measTime = (ITimeParameter)d[Names.MeasTime];
            _timer.Interval = Math.Max(10, (int)(measTime.Value * 1000));
            measTime.AfterValueChanged += (s, e) => _timer.Interval = Math.Max(10, (int)(measTime.Value * 1000));
            _timer.Tick += (s, e) => Acquire();
            _timer.Start();
        }

        public object SyncRoot { get { return _syncRoot; } }
        public StripChartMarkerDataHandler MarkerDataHandler { get; private set; }
        public StripChartPeakSearch PeakSearchStateFactory { get; private set; }
        public StripChartMarkerTo MarkerToStateFactory { get; private set; }
        public StripChartLimitHandler LimitHandler { get; private set; }

        public static Agilent.SA.Serialize.DataContainerType TraceDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.Trace; } }
        public static Agilent.SA.Serialize.DataContainerType AmptdCorrDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.AmptdCorr; } }
        public static Agilent.SA.Serialize.DataContainerType MeasResultContainerType { get { return Agilent.SA.Serialize.DataContainerType.MeasResult; } }

        private bool Running {
            get {
                IDataDictionary d = DataDictionary;
                return !((IBooleanParameter)d[NameStrings.IsStop]).Value && !((IBooleanParameter)d["m_isPausing"]).Value;
            }
        }

        /// <summary>One measurement time: a new point a detector, while the chart runs.</summary>
        public void Acquire() {
            if (!Running)
                return;
            IDataDictionary d = DataDictionary;
            lock (_syncRoot) {
                double rbw = ((IFrequencyParameter)d["Resolution Band Width"]).Value;
                double atten = d["Mechanical Atten"] is IRelativeAmplitudeParameter a ? a.Value : 10;
                // Receiver noise in the RBW, raised by the attenuation (noise figure 10 dB).
                double noise = -174 + 10 * Math.Log10(Math.Max(1, rbw)) + 10 + atten;
                var traces = (SAListParameterArray<float>)d[NameStrings.DataTrace];
                var segments = (IIntParameterArray)d[NameStrings.CurrentSegment];
                var states = (IBooleanParameterArray)d[Names.BargraphState];
                var detectors = (IEnumParameterArray)d[Names.BargraphDetector];
                var curr = (IAmplitudeParameterArray)d[Names.CurrDetectorPower];
                var max = (IAmplitudeParameterArray)d[Names.MaxDetectorPower];
                var maxFreq = (IFrequencyParameterArray)d[Names.MaxDetectorPowerFreq];
                double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
                int capacity = (int)(((ITimeParameter)d[NameStrings.SchMaxDuration]).Value / ((ITimeParameter)d[Names.MeasTime]).Value) + 1;
                double[] samples = new double[16];
                for (int k = 0; k < samples.Length; k++) {
                    // Noise power of a Rayleigh envelope sample, in mW, about the mean noise level.
                    double u = Math.Max(1e-12, _noise.NextDouble());
                    samples[k] = -Math.Log(u) * Math.Pow(10, noise / 10);
                }
                for (int i = 0; i < TRACE_NUM; i++) {
                    if (!states[i].Value)
                        continue;
                    double level = 10 * Math.Log10(Detect((Detector)detectors[i].Value, samples));
                    curr[i].Value = level;
                    if (segments[i].Value == 0 || level > max[i].Value) {
                        max[i].Value = level;
                        maxFreq[i].Value = center;
                    }
                    var list = new System.Collections.Generic.List<float>(traces[i].Value);
                    list.Add((float)level);
                    if (list.Count > capacity)
                        list.RemoveRange(0, list.Count - capacity);
                    traces[i].Value = new SAListValue<float>(list);
                    segments[i].Value = list.Count;
                }
                ((IIntParameter)d[NameStrings.TotalSegment]).Value++;
            }
        }

        /// <summary>Peak: the highest sample; quasi-peak: the mean of the upper half; average: the mean.</summary>
        private static double Detect(Detector detector, double[] samples) {
            double[] sorted = (double[])samples.Clone();
            Array.Sort(sorted);
            double sum = 0;
            switch (detector) {
                case Detector.Peak:
                case Detector.PosPeak:
                    return sorted[sorted.Length - 1];
                // Quasi-peak here is a plain mean of the upper half of the samples. A real
                // quasi-peak detector weights the signal through charge, discharge and meter time
                // constants, so its reading depends on the pulse repetition rate, which these
                // noise samples cannot show.
                case Detector.QuasiPeak:
                case Detector.QPeak:
                    for (int k = sorted.Length / 2; k < sorted.Length; k++) sum += sorted[k];
                    return sum / (sorted.Length - sorted.Length / 2);
                default:
                    foreach (double s in sorted) sum += s;
                    return sum / sorted.Length;
            }
        }

        private void ClearTrace(int i) {
            lock (_syncRoot) {
                ((SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace])[i].Value = new SAListValue<float>();
                ((IIntParameterArray)DataDictionary[NameStrings.CurrentSegment])[i].Value = 0;
            }
        }

        /// <summary>Clears every detector's trace.</summary>
        public void ClearTraces() {
            for (int i = 0; i < TRACE_NUM; i++)
                ClearTrace(i);
        }

        /// <summary>Stops the chart (the traces stay).</summary>
        public void DoStop() {
            ((IBooleanParameter)DataDictionary[NameStrings.IsStop]).Value = true;
        }

        /// <summary>Max hold starts again from the next point.</summary>
        public void DoResetMaxHoldTime() {
            var max = (IAmplitudeParameterArray)DataDictionary[Names.MaxDetectorPower];
            for (int i = 0; i < TRACE_NUM; i++)
                max[i].Value = -200;
        }

        /// <summary>Restart: the traces start again.</summary>
        public void AbortAndRestart() {
            AbortAndRestart(true);
            ClearTraces();
            DoResetMaxHoldTime();
        }

        private readonly System.Collections.Generic.Stack<double[]> _zooms = new System.Collections.Generic.Stack<double[]>();

        /// <summary>Zoom on a marker: the x reference goes to the marker, the scale to a tenth.</summary>
        private void ZoomTo(int marker) {
            ITimeParameter reference = (ITimeParameter)DataDictionary[NameStrings.XRefLevel];
            ITimeParameter scale = (ITimeParameter)DataDictionary[NameStrings.XScalePerDiv];
            _zooms.Push(new[] { reference.Value, scale.Value });
            scale.Value = scale.Value / 10;
            reference.Value = Math.Min(0, MarkerDataHandler.GetMarkerAbsXPosition(marker - 1) + 5 * scale.Value);
            ((IIntParameter)DataDictionary[NameStrings.MarkerZoomNum]).Value = _zooms.Count;
        }

        private void ZoomOut(int marker) {
            if (_zooms.Count == 0)
                return;
            double[] previous = _zooms.Pop();
            ((ITimeParameter)DataDictionary[NameStrings.XScalePerDiv]).Value = previous[1];
            ((ITimeParameter)DataDictionary[NameStrings.XRefLevel]).Value = previous[0];
            ((IIntParameter)DataDictionary[NameStrings.MarkerZoomNum]).Value = _zooms.Count;
        }

        private void ZoomOff(int marker) {
            while (_zooms.Count > 0)
                ZoomOut(marker);
        }
    }
}
