// Stand-in for the host's disturbance analyzer measurement: the swept measurement's settings plus the
// disturbance analyzer's own. While a run goes (Start, not paused) each segment of acquisition points,
// one a measurement time, is detected from the receiver noise in the RBW at the set attenuation and the input's
// clicks (one every 10 s, 5 to 20 ms at -35 to -20 dBm) as peak,
// quasi-peak and average into each trace; the stretches of the peak trace above the limit make the
// disturbance list, which the click analysis counts. The run ends after the set duration.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    /// <summary>
    /// Levels here come from generated samples on a Windows Forms timer, not from a receiver. The
    /// timer calls Acquire every measurement time times acquisition points, in ms, with 10 ms at
    /// least. Acquire returns at once unless a run is started and not paused. Setting m_isStart
    /// true restarts traces, list, counts and duration through NewRun, and reaching the duration
    /// clears m_isStart again.
    /// </summary>
    public class DanMeasurement : GPSAMeasurement {
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = 12;

        private readonly object _syncRoot = new object();
        /// <summary>
        /// The fixed seed gives the same noise sequence each time the program starts, where a
        /// receiver's measured noise differs from run to run.
        /// </summary>
        private readonly Random _noise = new Random(1);
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        private readonly Stack<double[]> _zooms = new Stack<double[]>();
        private readonly Stack<double[]> _distZooms = new Stack<double[]>();

        public DanMeasurement() {
            IDataDictionary d = DataDictionary;
            Time(d, NameStrings.MeasTime, 0.001, 0.0001, 10);
            Time(d, NameStrings.XRefLevel, 0, 0, 7200);
            Time(d, NameStrings.XScalePerDiv, 1, 0.0001, 720);
            Int(d, NameStrings.AcqPoints, 100, 1, 100000);
            Int(d, NameStrings.TotalSegment, 0, 0, int.MaxValue);
            Bool(d, NameStrings.m_isStart, false);
            Bool(d, NameStrings.m_isResume, false);
            Bool(d, NameStrings.DisturbanceAnalyzerCont, false);
            Bool(d, NameStrings.ShowAnalysisGraph, false);
            Bool(d, NameStrings.DisplaySetupTable, false);
            Bool(d, "DirtyMarker", false);
            Bool(d, NameStrings.ScreenAnnotState, true);
            Bool(d, NameStrings.MeasBarVisible, true);
            Bool(d, "FullScreen", false);
            Bool(d, "SystemAnnotations", true);
            Bool(d, "RbwMode", true);
            Bool(d, NameStrings.DistIndicatorLine, true);
            Enum(d, NameStrings.View, View.Normal);
            Enum(d, "Input Coupling", InputCoupling.DC);
            // The measurement bar names the free run trigger FreeRun.
            Enum(d, "TriggerSource", TriggerSource.FreeRun);
            // The setup table: frequency, terminal, limit, attenuation, click rate, duration, correction, click count, factor f.
            Freq(d, NameStrings.Frequency, 150e3, 9e3, 1e9);
            Enum(d, NameStrings.FrequencyRange, FrequencyRange.Band1);
            Enum(d, NameStrings.TerminalType, TerminalType.Mains);
            Amp(d, NameStrings.Limit, -40, -200, 100);
            Bool(d, NameStrings.LimitState, true);
            Amp(d, NameStrings.CisprLimit, -40, -200, 100);
            Amp(d, NameStrings.UserLimit, -40, -200, 100);
            Enum(d, NameStrings.LimitSelection, LimitSelection.UseTable);
            // A CISPR band tunes to its frequency: 150 kHz, 500 kHz, 1.4 MHz, 30 MHz.
            IEnumParameter range = (IEnumParameter)d[NameStrings.FrequencyRange];
            range.AfterValueChanged += (s, e) => {
                double[] bands = { 150e3, 500e3, 1.4e6, 30e6 };
                int band = Convert.ToInt32(range.Value);
                if (band < bands.Length)
                    ((IFrequencyParameter)d[NameStrings.Frequency]).Value = bands[band];
            };
            // Limit Auto: L follows the CISPR table at the frequency.
            EventHandler cispr = (s, e) => SetCisprLimit();
            ((IFrequencyParameter)d[NameStrings.Frequency]).AfterValueChanged += cispr;
            ((IBooleanParameter)d[NameStrings.LimitState]).AfterValueChanged += cispr;
            Rel(d, NameStrings.Attenuation, 10, 0, 70);
            Bool(d, NameStrings.AttenuationState, true);
            Double(d, NameStrings.ClickRateLq, 5, 0, 1000);
            Bool(d, NameStrings.ClickRateLqState, true);
            Enum(d, NameStrings.ClickRateLqType, ClickRateLqType.TR);
            Rel(d, NameStrings.Correction, 0, -100, 100);
            Double(d, NameStrings.ClickLimit, 40, 1, 100000);
            Bool(d, NameStrings.ClickLimitState, false);
            Enum(d, NameStrings.Factorf, Factorf.FactorfOff);
            Int(d, NameStrings.Hours, 0, 0, 2);
            Int(d, NameStrings.Minutes, 2, 0, 59);
            Int(d, NameStrings.Seconds, 0, 0, 59);
            Double(d, NameStrings.DanMaxDuration, 120, 1, 7200);
            d[NameStrings.Duration] = new TimeOfDayParameter(NameStrings.Duration, 120);
            d[NameStrings.RemainingTime] = new TimeOfDayParameter(NameStrings.RemainingTime, 120);
            foreach (string n in new[] { NameStrings.Hours, NameStrings.Minutes, NameStrings.Seconds })
                ((IIntParameter)d[n]).AfterValueChanged += (s, e) => SetDuration();
            d[NameStrings.YAxisUnit] = d["Y Axis Unit"];
            // The traces: state, detector, the points a detector and the segments taken.
            d[NameStrings.TraceState] = new BooleanParameterArray(NameStrings.TraceState, TRACE_NUM, true);
            d[NameStrings.TraceDetector] = new EnumParameterArray(NameStrings.TraceDetector, TRACE_NUM, typeof(Detector), Detector.Peak);
            SetEach((IParameterArray)d[NameStrings.TraceDetector], Detector.Peak, Detector.QuasiPeak, Detector.EmiAverage);
            d[NameStrings.DataTrace] = new SAListParameterArray<float>(NameStrings.DataTrace, TRACE_NUM);
            d[NameStrings.CurrentSegment] = new IntParameterArray(NameStrings.CurrentSegment, TRACE_NUM, 0, 0, int.MaxValue);
            d[Names.CurrDetectorPower] = new AmplitudeParameterArray(Names.CurrDetectorPower, TRACE_NUM, -200, -400, 400);
            d[Names.MaxDetectorPower] = new AmplitudeParameterArray(Names.MaxDetectorPower, TRACE_NUM, -200, -400, 400);
            d[Names.BargraphLimitDisplay] = new BooleanParameterArray(Names.BargraphLimitDisplay, TRACE_NUM, true);
            // The disturbance list.
            Int(d, NameStrings.NumberOfDists, 0, 0, 100000);
            Int(d, NameStrings.SelectedDist, 0, 0, 100000);
            Int(d, NameStrings.DistZoomNum, 0, 0, 100);
            Bool(d, NameStrings.DistAtFullZoom, false);
            Enum(d, NameStrings.SortDisturbances, SortDisturbances.ByTime);
            Enum(d, NameStrings.SortOrder, SortOrder.Ascending);
            Enum(d, NameStrings.SortByDetectorAmptd, SelectDetector.Peak);
            Bool(d, NameStrings.AutoSort, true);
            d[NameStrings.DistListComment] = new SAListParameter<string>(NameStrings.DistListComment);
            d[NameStrings.UnsortedDistListComment] = new SAListParameter<string>(NameStrings.UnsortedDistListComment);
            DistListDataHandler = new DistListDataHandler(d);
            foreach (string n in new[] { NameStrings.SortDisturbances, NameStrings.SortOrder, NameStrings.SortByDetectorAmptd })
                ((IEnumParameter)d[n]).AfterValueChanged += (s, e) => DistListDataHandler.Publish();
            d[NameStrings.SelectedDistZoom] = new ImmediateAction(NameStrings.SelectedDistZoom, new Action(DistZoom));
            d[NameStrings.DistZoomOut] = new ImmediateAction(NameStrings.DistZoomOut, new Action(DistZoomOut));
            d[NameStrings.DeleteAllDists] = new ImmediateAction(NameStrings.DeleteAllDists, new Action(DistListDataHandler.Clear));
            // The result report: header texts and what it holds.
            foreach (string n in new[] { NameStrings.MeasResultHeaderTitle, NameStrings.MeasResultHeaderClient, NameStrings.MeasResultHeaderOperator,
                NameStrings.MeasResultHeaderProductDesc, NameStrings.MeasResultHeaderComment })
                Str(d, n, string.Empty);
            Bool(d, NameStrings.MeasResultMeasSetupState, true);
            Bool(d, NameStrings.MeasResultDisturbanceListState, true);
            Bool(d, NameStrings.MeasResultDisturbanceTraceState, true);
            Enum(d, NameStrings.DANImportDataType, DisturbanceAnalyzerImportExportDataType.Trace);
            Enum(d, NameStrings.DANExportDataType, DisturbanceAnalyzerImportExportDataType.Trace);
            Enum(d, NameStrings.DANImportSelectedTrace, DANTraceWOAll.DANPEAK);
            Enum(d, NameStrings.DANExportSelectedTrace, DANTraceWAll.eAll);
            // Its traces are what File > Export and Import write to and read from a file.
            (InstrumentServiceProvider.GetService<ISaveRecallService>() as SaveRecallService)?.Register(TraceDataContainerType, WriteTraces, ReadTraces);
            Enum(d, NameStrings.DANImportSelectedAmptdCorr, DANAmptdCorr.DANAmptCorr1);
            Enum(d, NameStrings.DANExportSelectedAmptdCorr, DANAmptdCorr.DANAmptCorr1);
            Enum(d, "Emi Import Amptd Corr Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            // The markers: state, type, position in time, level, trace and reference; a delta marker (Ref) reads from its reference.
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
                states[m].AfterValueChanged += (s, e) => {
                    if (states[m].Value && MarkerDepInfos.MarkerType.Off.Equals(types[m].Value)) types[m].Value = MarkerDepInfos.MarkerType.normal;
                };
            }
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MARKER_NUM, 0, -7200, 7200);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MARKER_NUM, 0, -7200, 7200);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MARKER_NUM, -200, -400, 400);
            d[NameStrings.MarkerYScpi] = new AmplitudeParameterArray(NameStrings.MarkerYScpi, MARKER_NUM, -200, -400, 400);
            d["MarkerY"] = new MarkerYParameterArray("MarkerY", MARKER_NUM, -200, -400, 400);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.Peak);
            // Each marker's reference is marker 1 (marker 1's is marker 2); a marker turned Delta (Ref) turns its reference, if
            // off, on where the marker stands, on its trace.
            IntParameterArray references = new IntParameterArray("ReferenceTo", MARKER_NUM, 1, 1, MARKER_NUM);
            references[0].Value = 2;
            d["ReferenceTo"] = references;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => {
                    int r = references[m].Value - 1;
                    if (!MarkerDepInfos.MarkerType.Ref.Equals(types[m].Value) || r == m || states[r].Value) return;
                    ((IParameterArray)d["MarkerTraceEnum"])[r].Value = ((IParameterArray)d["MarkerTraceEnum"])[m].Value;
                    ((IDoubleParameterArray)d["MarkerXValue"])[r].Value = ((IDoubleParameterArray)d["MarkerXValue"])[m].Value;
                    types[r].Value = MarkerDepInfos.MarkerType.normal;
                };
            }
            Int(d, "SelectedMarker", 1, 1, MARKER_NUM);
            d["Mkr\u2206\u2192Span"] = new ImmediateAction("Mkr\u2206\u2192Span", new Action<int>(DeltaToSpan));
            Bool(d, NameStrings.Stop, false);
            Int(d, NameStrings.MarkerZoomNum, 0, 0, 100);
            d[NameStrings.MarkerZoom] = new ImmediateAction(NameStrings.MarkerZoom, new Action<int>(ZoomTo));
            d[NameStrings.PrevMarkerZoom] = new ImmediateAction(NameStrings.PrevMarkerZoom, new Action<int>(ZoomOut));
            d[NameStrings.MarkerZoomOff] = new ImmediateAction(NameStrings.MarkerZoomOff, new Action<int>(ZoomOff));
            MarkerDataHandler = new DanMarkerDataHandler(d);
            MarkerToStateFactory = new DanMarkerTo();
            PeakSearchStateFactory = new DanPeakSearch(this);
            DanClickAnalysis = new DanClickAnalysis(this);
            d["m_nextPeak"] = new ImmediateAction("m_nextPeak", new Action<int>(PeakSearchStateFactory.NextPeak));
            d["m_minSearch"] = new ImmediateAction("m_minSearch", new Action<int>(PeakSearchStateFactory.MinSearch));
            // The run: Start/Stop (true stops), Resume/Pause (true pauses), Start Analysis, Full Scale.
            d[NameStrings.StartStop] = new ImmediateAction(NameStrings.StartStop, new Action<bool>(stop => ((IBooleanParameter)d[NameStrings.m_isStart]).Value = !stop));
            d[NameStrings.ResumePause] = new ImmediateAction(NameStrings.ResumePause, new Action<bool>(Pause));
            d[NameStrings.StartAnalysis] = new ImmediateAction(NameStrings.StartAnalysis, new Action(() => ((IBooleanParameter)d[NameStrings.ShowAnalysisGraph]).Value = true));
            d[NameStrings.FullScale] = new ImmediateAction(NameStrings.FullScale, new Action(FullScale));
            ((IBooleanParameter)d[NameStrings.m_isStart]).AfterValueChanged += (s, e) => { if (((IBooleanParameter)d[NameStrings.m_isStart]).Value) NewRun(); };
            SetCisprLimit();
            GpsaParameters.RememberPresets(d);
            ITimeParameter measTime = (ITimeParameter)d[NameStrings.MeasTime];
            IIntParameter points = (IIntParameter)d[NameStrings.AcqPoints];
            EventHandler interval = (s, e) => _timer.Interval = Math.Max(10, (int)(measTime.Value * points.Value * 1000));
            measTime.AfterValueChanged += interval;
            points.AfterValueChanged += interval;
            interval(null, EventArgs.Empty);
            _timer.Tick += (s, e) => Acquire();
            _timer.Start();
        }

        public object SyncRoot { get { return _syncRoot; } }
        public DanMarkerDataHandler MarkerDataHandler { get; private set; }
        public DanMarkerTo MarkerToStateFactory { get; private set; }
        public DanPeakSearch PeakSearchStateFactory { get; private set; }
        public DanClickAnalysis DanClickAnalysis { get; private set; }
        public DistListDataHandler DistListDataHandler { get; private set; }
        /// <summary>Each detector's trace block as the analysis copies it.</summary>
        public Agilent.Common.MemoryManager.ArraySegmentEx<float>[] ArraySegmentExFloat {
            get {
                var traces = (SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace];
                var blocks = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
                for (int i = 0; i < TRACE_NUM; i++) {
                    float[] values = new List<float>(traces[i].Value).ToArray();
                    blocks[i] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>(values, 0, values.Length);
                }
                return blocks;
            }
        }

        /// <summary>The knob's state on the centre frequency: settling, turned by the knob, the frequency the receiver is tuned to.</summary>
        public bool EMIDetInitialSettlingMode { get; set; } = true;
        public bool IsRPGInitiated { get; set; }
        public double PhysicsCF { get; private set; }
        public bool IsPhysicsCFMatchUI { get; set; } = true;

        /// <summary>The time observed in this run (s).</summary>
        public double ElapsedTime {
            get {
                IDataDictionary d = DataDictionary;
                return ((IIntParameter)d[NameStrings.TotalSegment]).Value * ((IIntParameter)d[NameStrings.AcqPoints]).Value * ((ITimeParameter)d[NameStrings.MeasTime]).Value;
            }
        }

        public static Agilent.SA.Serialize.DataContainerType TraceDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.Trace; } }

        /// <summary>The traces as File > Export writes them: one line a trace, its values by commas; all traces (0) or the one chosen (1, 2).</summary>
        private string WriteTraces(int index) {
            var traces = (SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace];
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int i = 0; i < TRACE_NUM; i++) {
                if (index != 0 && index != i + 1)
                    continue;
                List<string> values = new List<string>();
                foreach (float v in traces[i].Value)
                    values.Add(v.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
                text.AppendLine(string.Join(",", values));
            }
            return text.ToString();
        }

        /// <summary>Reads traces as WriteTraces writes them, from the first trace (0) or into the one chosen (1, 2).</summary>
        private void ReadTraces(int index, string text) {
            var traces = (SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace];
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            int first = index == 0 ? 0 : index - 1;
            for (int l = 0; l < lines.Length && first + l < TRACE_NUM; l++) {
                List<float> values = new List<float>();
                foreach (string v in lines[l].Split(','))
                    values.Add(float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
                traces[first + l].Value = new SAListValue<float>(values.ToArray());
            }
        }
        public static Agilent.SA.Serialize.DataContainerType AmptdCorrDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.AmptdCorr; } }
        public static Agilent.SA.Serialize.DataContainerType DisturbanceListDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.DisturbanceList; } }
        public static Agilent.SA.Serialize.DataContainerType MeasResultDataContainerType { get { return Agilent.SA.Serialize.DataContainerType.MeasResult; } }

        private bool Running {
            get { return ((IBooleanParameter)DataDictionary[NameStrings.m_isStart]).Value && !((IBooleanParameter)DataDictionary[NameStrings.Stop]).Value; }
        }

        private void SetDuration() {
            IDataDictionary d = DataDictionary;
            double seconds = ((IIntParameter)d[NameStrings.Hours]).Value * 3600 + ((IIntParameter)d[NameStrings.Minutes]).Value * 60 + ((IIntParameter)d[NameStrings.Seconds]).Value;
            ((IDoubleParameter)d[NameStrings.DanMaxDuration]).Value = Math.Max(1, seconds);
            ((ITimeOfDayParameter)d[NameStrings.Duration]).Value = seconds;
            ((ITimeOfDayParameter)d[NameStrings.RemainingTime]).Value = Math.Max(0, seconds - ElapsedTime);
        }

        /// <summary>The quasi-peak limit of continuous disturbance at the mains terminals: 66 to 56 dBuV falling with
        /// log f from 150 to 500 kHz, 56 dBuV to 5 MHz, 60 dBuV to 30 MHz (in dBm at 50 ohm: 107 dB less).</summary>
        private void SetCisprLimit() {
            IDataDictionary d = DataDictionary;
            double f = ((IFrequencyParameter)d[NameStrings.Frequency]).Value;
            double dbuv = f < 500e3 ? 66 - 10 * Math.Log10(Math.Max(f, 150e3) / 150e3) / Math.Log10(500e3 / 150e3) : f < 5e6 ? 56 : 60;
            ((IAmplitudeParameter)d[NameStrings.CisprLimit]).Value = dbuv - 107;
            if (((IBooleanParameter)d[NameStrings.LimitState]).Value)
                ((IAmplitudeParameter)d[NameStrings.Limit]).Value = dbuv - 107;
        }

        /// <summary>A new run: the traces, the list and the counts start again; the receiver tunes to the frequency.</summary>
        private void NewRun() {
            IDataDictionary d = DataDictionary;
            ((IBooleanParameter)d[NameStrings.Stop]).Value = false;
            ((IBooleanParameter)d[NameStrings.m_isResume]).Value = false;
            ClearTraces();
            DoResetMaxHoldTime();
            DistListDataHandler.Clear();
            DanClickAnalysis.Clear();
            PhysicsCF = ((IFrequencyParameter)d[NameStrings.Frequency]).Value;
            IsPhysicsCFMatchUI = true;
            SetDuration();
        }

        /// <summary>Pause (true) or resume (false) the run.</summary>
        private void Pause(bool pause) {
            ((IBooleanParameter)DataDictionary[NameStrings.Stop]).Value = pause;
            ((IBooleanParameter)DataDictionary[NameStrings.m_isResume]).Value = pause;
        }

        /// <summary>One segment: AcqPoints points a detector, each one measurement time of receiver noise.</summary>
        public void Acquire() {
            if (!Running)
                return;
            IDataDictionary d = DataDictionary;
            lock (_syncRoot) {
                double rbw = ((IFrequencyParameter)d["Resolution Band Width"]).Value;
                double atten = ((IRelativeAmplitudeParameter)d[NameStrings.Attenuation]).Value;
                double noise = -174 + 10 * Math.Log10(Math.Max(1, rbw)) + 10 + atten;
                var traces = (SAListParameterArray<float>)d[NameStrings.DataTrace];
                var segments = (IIntParameterArray)d[NameStrings.CurrentSegment];
                var states = (IBooleanParameterArray)d[NameStrings.TraceState];
                var detectors = (IEnumParameterArray)d[NameStrings.TraceDetector];
                var curr = (IAmplitudeParameterArray)d[Names.CurrDetectorPower];
                var max = (IAmplitudeParameterArray)d[Names.MaxDetectorPower];
                int points = ((IIntParameter)d[NameStrings.AcqPoints]).Value;
                double[][] samples = new double[points][];
                double t0 = ElapsedTime, step = ((ITimeParameter)d[NameStrings.MeasTime]).Value;
                for (int p = 0; p < points; p++) {
                    samples[p] = new double[16];
                    for (int k = 0; k < 16; k++)
                        samples[p][k] = -Math.Log(Math.Max(1e-12, _noise.NextDouble())) * Math.Pow(10, noise / 10) + Click(t0 + p * step);
                }
                for (int i = 0; i < TRACE_NUM; i++) {
                    if (!states[i].Value)
                        continue;
                    var list = new List<float>(traces[i].Value);
                    for (int p = 0; p < points; p++) {
                        double level = 10 * Math.Log10(Detect((Detector)detectors[i].Value, samples[p]));
                        list.Add((float)level);
                        curr[i].Value = level;
                        max[i].Value = Math.Max(max[i].Value, level);
                    }
                    traces[i].Value = new SAListValue<float>(list);
                    segments[i].Value++;
                }
                ((IIntParameter)d[NameStrings.TotalSegment]).Value++;
                FindDisturbances();
                DanClickAnalysis.Update();
                double duration = ((IDoubleParameter)d[NameStrings.DanMaxDuration]).Value;
                ((ITimeOfDayParameter)d[NameStrings.RemainingTime]).Value = Math.Max(0, duration - ElapsedTime);
                if (ElapsedTime >= duration)
                    ((IBooleanParameter)d[NameStrings.m_isStart]).Value = false;
            }
        }

        /// <summary>The input's clicks (mW at time t of the run): one every 10 s from 1 s on, some 5, 10, 15 and 20 ms long at -35, -30, -25 and -20 dBm in turn.</summary>
        private static double Click(double t) {
            int n = (int)Math.Floor(t / 10);
            double at = t - 10 * n - 1;
            return at >= 0 && at < 0.005 * (1 + n % 4) ? Math.Pow(10, (-35 + 5 * (n % 4)) / 10.0) : 0;
        }

        /// <summary>Peak: the highest sample; quasi-peak: the mean of the upper half; average: the mean.</summary>
        private static double Detect(Detector detector, double[] samples) {
            double[] sorted = (double[])samples.Clone();
            Array.Sort(sorted);
            double sum = 0;
            int from = detector == Detector.Peak ? sorted.Length - 1 : detector == Detector.QuasiPeak ? sorted.Length / 2 : 0;
            for (int k = from; k < sorted.Length; k++) sum += sorted[k];
            return sum / (sorted.Length - from);
        }

        /// <summary>The disturbances: each stretch of the first trace above the limit, with each trace's highest level in it.</summary>
        private void FindDisturbances() {
            IDataDictionary d = DataDictionary;
            var traces = (SAListParameterArray<float>)d[NameStrings.DataTrace];
            double limit = ((IAmplitudeParameter)d[NameStrings.Limit]).Value;
            double step = ((ITimeParameter)d[NameStrings.MeasTime]).Value;
            SAListValue<float> peak = traces[0].Value;
            var found = new List<DistListDataHandler.Disturbance>();
            DistListDataHandler.Disturbance current = null;
            for (int p = 0; p < peak.Count; p++) {
                if (peak[p] <= limit) {
                    current = null;
                    continue;
                }
                if (current == null) {
                    current = new DistListDataHandler.Disturbance { Time = p * step };
                    for (int i = 0; i < TRACE_NUM; i++) current.Levels[i] = double.MinValue;
                    found.Add(current);
                }
                current.Duration = (p + 1) * step - current.Time;
                for (int i = 0; i < TRACE_NUM; i++)
                    if (p < traces[i].Value.Count) current.Levels[i] = Math.Max(current.Levels[i], traces[i].Value[p]);
            }
            DistListDataHandler.SetDisturbances(found);
        }

        /// <summary>Clears every detector's trace.</summary>
        public void ClearTraces() {
            lock (_syncRoot) {
                for (int i = 0; i < TRACE_NUM; i++) {
                    ((SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace])[i].Value = new SAListValue<float>();
                    ((IIntParameterArray)DataDictionary[NameStrings.CurrentSegment])[i].Value = 0;
                }
                ((IIntParameter)DataDictionary[NameStrings.TotalSegment]).Value = 0;
            }
        }

        /// <summary>Max hold starts again from the next point.</summary>
        public void DoResetMaxHoldTime() {
            var max = (IAmplitudeParameterArray)DataDictionary[Names.MaxDetectorPower];
            for (int i = 0; i < TRACE_NUM; i++)
                max[i].Value = -200;
        }

        /// <summary>A setting that changes the measured levels starts the run again.</summary>
        public void DanAbortAndRestart() {
            if (((IBooleanParameter)DataDictionary[NameStrings.m_isStart]).Value)
                NewRun();
        }

        /// <summary>Ends the run (the traces stay).</summary>
        public void DoStop() {
            ((IBooleanParameter)DataDictionary[NameStrings.m_isStart]).Value = false;
        }

        /// <summary>The low bands need the DC coupled input: a run at AC coupling starts only from 10 MHz.</summary>
        public bool UseValidInputCoupling() {
            return !InputCoupling.AC.Equals(((IEnumParameter)DataDictionary["Input Coupling"]).Value) || ((IFrequencyParameter)DataDictionary[NameStrings.Frequency]).Value >= 10e6;
        }

        /// <summary>Starting again replaces the last run's results; the stand-in asks no question.</summary>
        public bool ConfirmToProceed() {
            return true;
        }

        /// <summary>The stand-in keeps no settings across a power cycle.</summary>
        public void SavePowerOnPersistents() {
        }

        /// <summary>Full Scale: the time axis shows the whole duration.</summary>
        private void FullScale() {
            ((ITimeParameter)DataDictionary[NameStrings.XRefLevel]).Value = 0;
            ((ITimeParameter)DataDictionary[NameStrings.XScalePerDiv]).Value = ((IDoubleParameter)DataDictionary[NameStrings.DanMaxDuration]).Value / 10;
        }

        /// <summary>Disturbance Zoom: a tenth of the time scale about the selected disturbance; each zoom is remembered.</summary>
        private void DistZoom() {
            IDataDictionary d = DataDictionary;
            int selected = ((IIntParameter)d[NameStrings.SelectedDist]).Value;
            if (selected < 1 || selected > DistListDataHandler.Count)
                return;
            ITimeParameter reference = (ITimeParameter)d[NameStrings.XRefLevel];
            ITimeParameter scale = (ITimeParameter)d[NameStrings.XScalePerDiv];
            _distZooms.Push(new[] { reference.Value, scale.Value });
            scale.Value = scale.Value / 10;
            reference.Value = Math.Max(0, DistListDataHandler.GetDistTime(selected) - 5 * scale.Value);
            ((IIntParameter)d[NameStrings.DistZoomNum]).Value = _distZooms.Count;
            ((IBooleanParameter)d[NameStrings.DistAtFullZoom]).Value = scale.Value <= scale.MinValue;
        }

        private void DistZoomOut() {
            if (_distZooms.Count == 0)
                return;
            double[] previous = _distZooms.Pop();
            ((ITimeParameter)DataDictionary[NameStrings.XScalePerDiv]).Value = previous[1];
            ((ITimeParameter)DataDictionary[NameStrings.XRefLevel]).Value = previous[0];
            ((IIntParameter)DataDictionary[NameStrings.DistZoomNum]).Value = _distZooms.Count;
            ((IBooleanParameter)DataDictionary[NameStrings.DistAtFullZoom]).Value = false;
        }

        /// <summary>Marker Delta to Span: the time axis spans from the delta marker to its reference (ten divisions).</summary>
        private void DeltaToSpan(int marker) {
            IDataDictionary d = DataDictionary;
            var x = (IDoubleParameterArray)d["MarkerXValue"];
            int reference = ((IIntParameterArray)d["ReferenceTo"])[marker - 1].Value;
            double a = x[marker - 1].Value, b = x[reference - 1].Value;
            if (a == b)
                return;
            ((ITimeParameter)d[NameStrings.XRefLevel]).Value = Math.Min(a, b);
            ((ITimeParameter)d[NameStrings.XScalePerDiv]).Value = Math.Abs(a - b) / 10;
        }

        /// <summary>Marker Zoom: a tenth of the time scale, centred on the marker; each zoom is remembered.</summary>
        private void ZoomTo(int marker) {
            ITimeParameter reference = (ITimeParameter)DataDictionary[NameStrings.XRefLevel];
            ITimeParameter scale = (ITimeParameter)DataDictionary[NameStrings.XScalePerDiv];
            _zooms.Push(new[] { reference.Value, scale.Value });
            scale.Value = scale.Value / 10;
            reference.Value = Math.Max(0, ((IDoubleParameterArray)DataDictionary["MarkerXValue"])[marker - 1].Value - 5 * scale.Value);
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
