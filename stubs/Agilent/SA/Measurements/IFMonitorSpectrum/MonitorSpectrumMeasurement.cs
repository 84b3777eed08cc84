// Stand-in for the host's IF monitor spectrum measurement: the swept measurement's settings around the
// centre frequency, with the EMI meters, signal list, markers and limit test of the receiver.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.FrequencyScan;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.IFMonitorSpectrum {
    public class MonitorSpectrumMeasurement : GPSAMeasurement {
        public const int MARKER_NUM = MarkerGroup.Count;
        public const int TRACE_NUM = 3;
        private const int Points = 1001;

        public MonitorSpectrumMeasurement() {
            IDataDictionary d = DataDictionary;
            SignalListDataHandler = new SignalListDataHandler(d);
            MarkerDataHandler = new MarkerDataHandler(d, TraceValueAt);
            LimitHandler = new MonitorSpectrumLimitHandler(TraceValueAt);
            d.SafeGet<IFrequencyParameter>("Center Frequency UI").Value = 100e6;
            MeasAtCfStateFactory = new MeasAtCfStateFactory(d, TraceValueAt);
            // The IF monitor's screen: its view, meters, measure at marker window, frequency scan
            // graph, limit lines and markers.
            Enum(d, Agilent.SA.Application.Controls.ApplicationViewContainer.kViewType, ViewType.Spectrum);
            Enum(d, "MAMPosition", Agilent.SA.Types.MAMWindowPosition.UpperLeft);
            Enum(d, "PeakSearchCriteria", PeakSearchCriteria.HIGHEST_PEAK);
            Enum(d, "LISNType", LISNType.OFF);
            // The EMI mode's File menu: the kind of file, trace and limit to import or export, and the default folders.
            Enum(d, "Emi Import Data Type", Agilent.SA.Measurements.enumEmiDataFileType.Trace);
            Enum(d, "Emi Export Data Type", Agilent.SA.Measurements.enumEmiDataFileType.Trace);
            Enum(d, "Emi Import Selected Trace", Agilent.SA.Measurements.enumEmiTraceWOAll.One);
            Enum(d, "Emi Export Selected Trace", Agilent.SA.Measurements.enumEmiTraceWAll.One);
            Enum(d, "Emi Import Selected Limit", Agilent.SA.Measurements.enumEmiLimitLines.Limit1);
            Enum(d, "Emi Export Selected Limit", Agilent.SA.Measurements.enumEmiLimitLines.Limit1);
            Enum(d, "Emi Import Amptd Corr Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            Enum(d, "Emi Import Limit Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            Enum(d, "MAM Phase", LisnPhase.L1);
            Enum(d, "MAM PE", LisnPE.Grounded);
            Freq(d, NameStrings.IFRBW, 10e3, 1, 8e6);
            Freq(d, "MAMFrequency", 100e6, 0, 50e9);
            // A monitor span about the centre (the swept measurement's full span is far wider).
            d.SafeGet<IFrequencyParameter>("Span").Value = 10e6;
            Time(d, NameStrings.CaptureTime, 1e-3, 1e-6, 10);
            Time(d, Agilent.SA.Names.MeasTime, 0.1, 1e-3, 100);
            Amp(d, NameStrings.ReferenceLevelFS, 0, -170, 30);
            Rel(d, NameStrings.ScalePerDivison, 10, 0.1, 20);
            Rel(d, NameStrings.ScalePerDivisonFS, 10, 0.1, 20);
            foreach (string name in new[] { NameStrings.DetecteorBarVisible, "MeasBarVisible", "ScreenAnnotState", "SystemAnnotations" })
                Bool(d, name, true);
            foreach (string name in new[] { "DirtyMarker", NameStrings.ExpandMetersFlag, NameStrings.FreqScanGraphOn, NameStrings.MeasAtCfReady,
                                            NameStrings.MetersRBWLine, "PeakThreshLineState", "m_isPausing", "MAMActive" })
                Bool(d, name, false);
            // The view follows the frequency scan graph and the limits table editor: each adds its window to the spectrum.
            IBooleanParameter scan = d.SafeGet<IBooleanParameter>(NameStrings.FreqScanGraphOn), editor = d.SafeGet<IBooleanParameter>(Agilent.SA.Names.LimitsTableEditorState);
            EventHandler followView = (s, e) => d.SafeGet<IEnumParameter>(Agilent.SA.Application.Controls.ApplicationViewContainer.kViewType).Value = scan.Value
                ? (editor.Value ? ViewType.SpectrumWithLimitsTableEditorWithFreqScan : ViewType.SpectrumWithFreqScan)
                : (editor.Value ? ViewType.SpectrumWithLimitsTableEditor : ViewType.Spectrum);
            scan.AfterValueChanged += followView;
            editor.AfterValueChanged += followView;
            d[Agilent.SA.Names.BargraphLimitAmplitude] = new AmplitudeParameterArray(Agilent.SA.Names.BargraphLimitAmplitude, TRACE_NUM, 0, -400, 400);
            d["MAMDetValue"] = new AmplitudeParameterArray("MAMDetValue", TRACE_NUM, double.NaN, -1000, 1000);
            d["MAM Detector Delta"] = new RelativeAmplitudeParameterArray("MAM Detector Delta", TRACE_NUM, 0, -1000, 1000);
            d["MAM Limit For Delta"] = new IntParameterArray("MAM Limit For Delta", TRACE_NUM, 1, 1, 6);
            d[NameStrings.TraceDisplayFS] = new BooleanParameterArray(NameStrings.TraceDisplayFS, TRACE_NUM, true);
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", MARKER_NUM, false);
            d["MarkerState"] = states;
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            // The marker data handler's types ("MarkerType"), as the marker UI handler reads them:
            // the Marker panel's Normal and Delta are its NormalMarker and DeltaMarker.
            EnumParameterArray handlerTypes = new EnumParameterArray("MarkerType", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerType"] = handlerTypes;
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => handlerTypes[m].Value = MarkerDepInfos.MarkerType.Normal.Equals(types[m].Value) ? MarkerDepInfos.MarkerType.NormalMarker
                    : MarkerDepInfos.MarkerType.Delta.Equals(types[m].Value) ? MarkerDepInfos.MarkerType.DeltaMarker : types[m].Value;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
                states[m].AfterValueChanged += (s, e) => {
                    if (states[m].Value && MarkerDepInfos.MarkerType.Off.Equals(types[m].Value)) types[m].Value = MarkerDepInfos.MarkerType.Normal;
                    if (!states[m].Value) types[m].Value = MarkerDepInfos.MarkerType.Off;
                };
            }
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.Trace1);
            d["MarkerXValue"] = new FrequencyParameterArray("MarkerXValue", MARKER_NUM, 100e6, 0, 50e9);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MARKER_NUM, 100e6, 0, 50e9);
            // A marker turned Delta turns its reference marker (Relative To) on where it stands, on its trace.
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => {
                    int r = MarkerDataHandler.GetMarkerReference(m) - 1;
                    if (!MarkerDepInfos.MarkerType.Delta.Equals(types[m].Value) || r == m || r < 0 || r >= MARKER_NUM) return;
                    PanelMarkerType.PlaceReference(d, m, r, null, MarkerDepInfos.MarkerType.Normal);
                };
            }
            d[NameStrings.MarkerYScpi] = new AmplitudeParameterArray(NameStrings.MarkerYScpi, MARKER_NUM, 0, -1000, 1000);
            d[NameStrings.MeasAtCfToList] = new ImmediateAction(NameStrings.MeasAtCfToList, new Action(() => AddToList(Center)));
            // The meters stand at the centre: CF to List appends it, CF to Signal replaces the selected signal with it.
            d[NameStrings.MetersToList] = new ImmediateAction(NameStrings.MetersToList, new Action(() => AddToList(Center)));
            d[NameStrings.MetersToSignal] = new ImmediateAction(NameStrings.MetersToSignal, new Action(() => {
                ImmediateAction delete = d.SafeGet<ImmediateAction>("Delete Current Signal");
                if (delete != null && delete.CallbackDelegate != null) delete.CallbackDelegate.DynamicInvoke();
                AddToList(Center);
            }));
            // The limit lines on the screen are the limit handler's: on, points and test.
            IBooleanParameterArray display = d.SafeGet<IBooleanParameterArray>("LimitDisplay");
            for (int i = 0; display != null && i < Math.Min(display.Size, LimitHandler.NumLimits); i++) {
                int l = i;
                display[l].AfterValueChanged += (s, e) => { LimitHandler[l].On = display[l].Value; LimitHandler[l].Changed = true; };
            }
            IBooleanParameter test = d.SafeGet<IBooleanParameter>("LimitTest");
            if (test != null) test.AfterValueChanged += (s, e) => LimitHandler.TestLimits = test.Value;
            // The meters (one a detector: peak, quasi-peak, EMI average) read the traces at the centre.
            Enum(d, "TriggerSource", Agilent.SA.Types.TriggerSource.FreeRun);
            Enum(d, "ScaleType", ScaleTypeEnum.Linear);
            d[Agilent.SA.Names.BargraphState] = new BooleanParameterArray(Agilent.SA.Names.BargraphState, TRACE_NUM, true);
            d[Agilent.SA.Names.BargraphLimitDisplay] = new BooleanParameterArray(Agilent.SA.Names.BargraphLimitDisplay, TRACE_NUM, false);
            d[Agilent.SA.Names.BargraphDetector] = new EnumParameterArray(Agilent.SA.Names.BargraphDetector, TRACE_NUM, typeof(Agilent.SA.Types.Detector), Agilent.SA.Types.Detector.Peak);
            SetEach((IParameterArray)d[Agilent.SA.Names.BargraphDetector], Agilent.SA.Types.Detector.Peak, Agilent.SA.Types.Detector.QuasiPeak, Agilent.SA.Types.Detector.EmiAverage);
            foreach (string name in new[] { Agilent.SA.Names.CurrDetectorPower, Agilent.SA.Names.MaxDetectorPower, Agilent.SA.Names.CurrDetectorBarPower, Agilent.SA.Names.MaxDetectorBarPower })
                d[name] = new AmplitudeParameterArray(name, TRACE_NUM, -200, -400, 400);
            d[Agilent.SA.Names.MaxDetectorPowerFreq] = new FrequencyParameterArray(Agilent.SA.Names.MaxDetectorPowerFreq, TRACE_NUM, 0, 0, 50e9);
            d[NameStrings.TraceX] = new SAListParameter<double>(NameStrings.TraceX);
            d[NameStrings.DataTrace] = new SAListParameterArray<float>(NameStrings.DataTrace, TRACE_NUM);
            d[NameStrings.FSTraceX] = new SAListParameter<double>(NameStrings.FSTraceX);
            d[NameStrings.FSSpectrumTraceArray] = new SAListParameterArray<float>(NameStrings.FSSpectrumTraceArray, TRACE_NUM);
            foreach (string name in new[] { "Center Frequency UI", "Span", NameStrings.IFRBW, "Mechanical Atten", "Start Frequency", "Stop Frequency", "ReferenceLevel" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => UpdateMeters();
            UpdateMeters();
            StartDwell();
            RememberPresets(d);
            // File > Export and Import: its traces (numbered from 0, 3 all; one line a trace) and its limit lines
            // ("frequency,level" lines; the export numbers them from 1, the import from 0).
            SaveRecallService files = InstrumentServiceProvider.GetService<ISaveRecallService>() as SaveRecallService;
            if (files != null) {
                files.Register(Agilent.SA.Serialize.DataContainerType.Trace, WriteTraces, ReadTraces);
                files.Register(Agilent.SA.Serialize.DataContainerType.LimitLine, LimitHandler.Write, LimitHandler.Read, 1);
            }
        }

        /// <summary>The trace of an index (0 to 2) or all (3), one line a trace of comma-separated levels.</summary>
        private string WriteTraces(int index) {
            if (index < 0 || index > TRACE_NUM) throw new ArgumentOutOfRangeException("index");
            SAListParameterArray<float> traces = (SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace];
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int t = 0; t < TRACE_NUM; t++)
                if (index == TRACE_NUM || index == t)
                    text.AppendLine(string.Join(",", Array.ConvertAll(traces[t].Value.ToArray(), v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture))));
            return text.ToString();
        }

        /// <summary>Reads the first line that WriteTraces wrote into the trace of an index (0 to 2), and has it drawn.</summary>
        private void ReadTraces(int index, string text) {
            if (index < 0 || index >= TRACE_NUM) throw new ArgumentOutOfRangeException("index");
            string line = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0];
            float[] values = Array.ConvertAll(line.Split(','), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
            ((SAListParameterArray<float>)DataDictionary[NameStrings.DataTrace])[index].Value = new SAListValue<float>(values);
            _cleared[index] = false;
            ResultsUpdated = true;
        }

        public SignalListDataHandler SignalListDataHandler { get; private set; }
        public MarkerDataHandler MarkerDataHandler { get; private set; }
        public MonitorSpectrumLimitHandler LimitHandler { get; private set; }
        public MeasAtCfStateFactory MeasAtCfStateFactory { get; private set; }
        /// <summary>Set when new results came in.</summary>
        public bool ResultsUpdated { get; set; }

        private double Center { get { return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value; } }
        private double Span { get { return DataDictionary.SafeGet<IFrequencyParameter>("Span").Value; } }

        /// <summary>The level a trace (from 0) reads at a frequency inside the span: the carrier at the centre
        /// over the receiver noise in the RBW raised by the attenuation (EmiSignal); on the quasi-peak and
        /// average traces the noise reads 3 and 6 dB lower, the carrier the same.</summary>
        public double TraceValueAt(int trace, double frequency) {
            if (trace >= TRACE_NUM) trace = Index((MarkerTraceEnum)trace);
            if (Math.Abs(frequency - Center) > Span / 2) return double.NaN;
            if (_cleared[Math.Max(0, Math.Min(TRACE_NUM - 1, trace))]) return double.NaN;
            return Level(trace, frequency, Span / (Points - 1)) + _offset[Math.Max(0, Math.Min(TRACE_NUM - 1, trace))];
        }

        // The input at a frequency, on a trace of points a spacing apart.
        private double Level(int trace, double frequency, double spacing) {
            double rbw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IFRBW).Value;
            double reference = DataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value;
            return EmiSignal.Level(frequency, Center, reference - 10, NoiseLevel(trace), Math.Max(rbw, spacing));
        }

        private double NoiseLevel(int trace) {
            double rbw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IFRBW).Value;
            double atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            return -174 + 30 + 10 * Math.Log10(rbw) + 10 + atten - 3 * trace;
        }

        private readonly bool[] _cleared = new bool[TRACE_NUM];
        private readonly double[] _offset = new double[TRACE_NUM];

        /// <summary>The number of x points of the traces (the display points across the span).</summary>
        public int SyncAndGetTraceXLength() { return Points; }
        public int GetTraceYLength(int trace) { return _cleared[trace] ? 0 : Points; }

        /// <summary>Trace 'to' takes trace 'from's levels.</summary>
        public void CopyTrace(MarkerTraceEnum from, MarkerTraceEnum to) {
            int f = Index(from), t = Index(to);
            _cleared[t] = _cleared[f];
            _offset[t] = _offset[f] + 3 * (t - f);
            ResultsUpdated = true;
        }

        private static int Index(MarkerTraceEnum trace) {
            switch (trace) {
                case MarkerTraceEnum.T2: case MarkerTraceEnum.Trace2: case MarkerTraceEnum.TRACE_2: return 1;
                case MarkerTraceEnum.T3: case MarkerTraceEnum.Trace3: case MarkerTraceEnum.TRACE_3: return 2;
                default: return 0;
            }
        }

        /// <summary>The traces, and each meter's level: its trace at the centre.</summary>
        private void UpdateMeters() {
            IDataDictionary d = DataDictionary;
            // The traces: each trace's level at the display points across the span about the centre.
            double[] x = new double[Points];
            for (int p = 0; p < Points; p++) x[p] = Center - Span / 2 + Span * p / (Points - 1);
            ((SAListParameter<double>)d[NameStrings.TraceX]).Value = new SAListValue<double>(x);
            for (int t = 0; t < TRACE_NUM; t++)
                ((SAListParameterArray<float>)d[NameStrings.DataTrace])[t].Value = new SAListValue<float>(Array.ConvertAll(x, f => (float)TraceValueAt(t, f)));
            // The frequency scan graph's traces: the same levels across the scan's start to stop frequency.
            double start = d.SafeGet<IFrequencyParameter>("Start Frequency").Value, stop = d.SafeGet<IFrequencyParameter>("Stop Frequency").Value;
            double[] scanX = new double[Points];
            for (int p = 0; p < Points; p++) scanX[p] = start + (stop - start) * p / (Points - 1);
            ((SAListParameter<double>)d[NameStrings.FSTraceX]).Value = new SAListValue<double>(scanX);
            for (int t = 0; t < TRACE_NUM; t++)
                ((SAListParameterArray<float>)d[NameStrings.FSSpectrumTraceArray])[t].Value = new SAListValue<float>(Array.ConvertAll(scanX, f => (float)Level(t, f, (stop - start) / (Points - 1))));
            ReadMeters(i => TraceValueAt(i, Center));
            ResultsUpdated = true;
        }

        private readonly Random _noise = new Random(1);
        private readonly System.Windows.Forms.Timer _dwell = new System.Windows.Forms.Timer();

        /// <summary>Each dwell time the meters read the input at the centre again: the carrier over a new sample of the noise.</summary>
        private void StartDwell() {
            ITimeParameter dwell = DataDictionary.SafeGet<ITimeParameter>(Agilent.SA.Names.MeasTime);
            _dwell.Interval = Math.Max(10, (int)(dwell.Value * 1000));
            dwell.AfterValueChanged += (s, e) => _dwell.Interval = Math.Max(10, (int)(dwell.Value * 1000));
            _dwell.Tick += (s, e) => {
                double reference = DataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value - 10;
                ReadMeters(i => 10 * Math.Log10(Math.Pow(10, reference / 10) + Math.Pow(10, (NoiseLevel(i) + (_noise.NextDouble() - 0.5) * 5) / 10)) + _offset[i]);
            };
            _dwell.Start();
        }

        /// <summary>Each meter's (one a trace, from 0) current level, and its max: the highest it read since.</summary>
        private void ReadMeters(Func<int, double> read) {
            IDataDictionary d = DataDictionary;
            string[] current = { Agilent.SA.Names.CurrDetectorPower, Agilent.SA.Names.CurrDetectorBarPower };
            string[] max = { Agilent.SA.Names.MaxDetectorPower, Agilent.SA.Names.MaxDetectorBarPower };
            for (int i = 0; i < TRACE_NUM; i++) {
                double level = read(i);
                for (int k = 0; k < 2; k++) {
                    ((IAmplitudeParameterArray)d[current[k]])[i].Value = level;
                    IAmplitudeParameter m = ((IAmplitudeParameterArray)d[max[k]])[i];
                    if (!(m.Value >= level)) { m.Value = level; if (k == 0) ((IFrequencyParameterArray)d[Agilent.SA.Names.MaxDetectorPowerFreq])[i].Value = Center; }
                }
            }
        }

        /// <summary>A signal at a frequency goes into the signal list with its level on trace 1.</summary>
        private void AddToList(double frequency) {
            SignalListDataHandler.AddSignal(frequency, TraceValueAt(0, frequency));
        }

        /// <summary>Drops the traces' results until the next sweep.</summary>
        public void ClearTraces() {
            for (int i = 0; i < TRACE_NUM; i++) { _cleared[i] = true; _offset[i] = 0; }
            ResultsUpdated = true;
        }

        /// <summary>Empties the signal list and starts again: the traces measure anew.</summary>
        public void ClearListAndRestart() {
            SignalListDataHandler.DeleteAll(false);
            for (int i = 0; i < TRACE_NUM; i++) _cleared[i] = false;
            ResultsUpdated = true;
        }
    }

    /// <summary>The measure-at-centre-frequency action: the meters read each detector at the centre.</summary>
    public class MeasAtCfStateFactory {
        public MeasAtCfStateFactory(IDataDictionary data, Func<int, double, double> traceValueAt) {
            AmplitudeParameterArray values = new AmplitudeParameterArray("MeasAtCfValue", MonitorSpectrumMeasurement.TRACE_NUM, double.NaN, -1000, 1000);
            data["MeasAtCfValue"] = values;
            MeasureAtCf = new ImmediateAction("MeasureAtCf", new Action(() => {
                double cf = data.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
                for (int i = 0; i < values.Size; i++)
                    values[i].Value = traceValueAt(i, cf);
            }));
        }

        public ImmediateAction MeasureAtCf { get; private set; }
    }
}
