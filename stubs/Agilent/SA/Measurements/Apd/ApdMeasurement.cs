// Stand-in for the host's APD (amplitude probability distribution) measurement: the swept front end's
// settings, the APD settings (reference level, x scale, method, limits, signal list) and results computed
// from them: the noise at the input in the set RBW (kTB, a 20 dB noise figure and the mechanical
// attenuation) has a Rayleigh envelope, so the probability that it exceeds a level L dB above its mean
// power is exp(-10^(L/10)); the measured trace gives it across the x axis set by the reference level and
// x scale, and each limit on tests it at its disturbance level or probability.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Apd {
    public class ApdMeasurement : SweptMeasurementBase {
        public const int TRACE_NUM = 3;
        public const int TRACE_SIZE = 1001;
        public const int LIMIT_NUM = 4;
        public const int SIGNALLIST_SIZE = 200;
        public const int MarkerCount = 12;
        public const int MARKER_NUM = MarkerCount;
        public const DataContainerType TraceDataContainerType = DataContainerType.Trace;
        public const DataContainerType AmptdCorrDataContainerType = DataContainerType.AmptdCorr;
        public const DataContainerType LimitDataContainerType = DataContainerType.LimitLine;
        public const DataContainerType SignalListContainerType = DataContainerType.SignalList;

        private static readonly double[] Probabilities = { 1e-1, 1e-2, 1e-3, 1e-4, 1e-5, 1e-6, 1e-7 };
        private readonly object _syncRoot = new object();
        private readonly SAListParameterArray<double> _traces = new SAListParameterArray<double>("ResultTraceArray", TRACE_NUM);

        public ApdMeasurement() : base("Apd") {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Amp(d, NameStrings.ApdRefLevel, -60, -170, 30);
            GpsaParameters.Rel(d, NameStrings.XScalePerDiv, 10, 0.1, 20);
            d[NameStrings.TraceXArray] = new SAListParameter<double>(NameStrings.TraceXArray);
            // The x axis is the level: its start and stop (where the markers may go) stand under the sweep's names.
            d["Start Frequency"] = new AmplitudeParameter("Start Frequency", -60, -170, 230);
            d["Stop Frequency"] = new AmplitudeParameter("Stop Frequency", 40, -170, 230);
            d["ResultTraceArray"] = _traces;
            GpsaParameters.Bool(d, NameStrings.IsStopped, false);
            // Start/Stop and Pause/Resume are told whether the measurement stops or pauses.
            d[NameStrings.StartStop] = new ImmediateAction(NameStrings.StartStop, new Action<bool>(stop => ((IBooleanParameter)d[NameStrings.IsStopped]).Value = stop));
            d[NameStrings.PauseResume] = new ImmediateAction(NameStrings.PauseResume, new Action<bool>(pause => ((IBooleanParameter)d["m_isPausing"]).Value = pause));
            GpsaParameters.Bool(d, "m_isPausing", false);
            GpsaParameters.Time(d, "Meas Time", 1, 1e-3, 1000);
            GpsaParameters.First(d, "ViewType", typeof(ViewType));
            GpsaParameters.First(d, "Selected Trace", typeof(TraceType));
            GpsaParameters.First(d, "Y Scale Type", typeof(Agilent.SA.Types.ScaleType));
            d["Trace Update"] = new BooleanParameterArray("Trace Update", TRACE_NUM, true);
            d["Trace Display"] = new BooleanParameterArray("Trace Display", TRACE_NUM, true);
            d["Force Update"] = new BooleanParameterArray("Force Update", TRACE_NUM, false);
            foreach (string n in new[] { NameStrings.ApdImportDataType, NameStrings.ApdExportDataType })
                GpsaParameters.First(d, n, typeof(ApdImportExportDataType));
            GpsaParameters.First(d, NameStrings.ApdImportSelectedTrace, typeof(ApdTraceWOAll));
            GpsaParameters.First(d, NameStrings.ApdExportSelectedTrace, typeof(ApdTraceWAll));
            GpsaParameters.First(d, NameStrings.ApdImportSelectedLimit, typeof(ApdLimitLines));
            GpsaParameters.First(d, NameStrings.ApdExportSelectedLimit, typeof(ApdLimitLines));
            GpsaParameters.First(d, NameStrings.ApdImportSelectedAmptdCorr, typeof(ApdAmptdCorr));
            GpsaParameters.First(d, NameStrings.ApdExportSelectedAmptdCorr, typeof(ApdAmptdCorr));
            // The default folders the import offers for amplitude corrections and limits.
            d["Emi Import Amptd Corr Def Directory"] = new EnumParameter<Agilent.SA.AppCommon.DefaultDirectory>("Emi Import Amptd Corr Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            d["Emi Import Limit Def Directory"] = new EnumParameter<Agilent.SA.AppCommon.DefaultDirectory>("Emi Import Limit Def Directory", Agilent.SA.AppCommon.DefaultDirectory.User);
            // Limits: each on or off, its method, and the disturbance level at a probability or the probability at a level.
            GpsaParameters.Int(d, "SelectedLimit", 1, 1, LIMIT_NUM);
            GpsaParameters.Bool(d, "LimitTest", false);
            GpsaParameters.Bool(d, "LimitsTableEditorState", false);
            d["LimitDisplay"] = new BooleanParameterArray("LimitDisplay", LIMIT_NUM, false);
            d["APD Method"] = new EnumParameterArray("APD Method", LIMIT_NUM, typeof(APDMethod), APDMethod.DisturbanceLevel);
            GpsaParameters.First(d, "Prblty Enum Limit", typeof(Probability));
            d["LimitComment"] = GpsaParameters.Texts("LimitComment", "Comment", LIMIT_NUM);
            d["LimitDescription"] = GpsaParameters.Texts("LimitDescription", "Description", LIMIT_NUM);
            d["Dist Level At Prblty"] = new EnumParameterArray("Dist Level At Prblty", LIMIT_NUM, typeof(Probability), Probability.OneE1);
            d["Limit Trace Type"] = new EnumParameterArray("Limit Trace Type", LIMIT_NUM, typeof(TraceType), TraceType.Current);
            d["Prblty At Dist Level"] = new AmplitudeParameterArray("Prblty At Dist Level", LIMIT_NUM, -50, -170, 30);
            d["LimitYOffset"] = new RelativeAmplitudeParameterArray("LimitYOffset", LIMIT_NUM, 0, -100, 100);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", LIMIT_NUM, 1, 1, TRACE_NUM);
            // The limit tables: levels (disturbance level lists' y) as amplitudes, the others as numbers.
            foreach (string n in new[] { "Limit X Dist Level", "Limit X Prblty", "Limit Y Prblty" })
                d[n] = GpsaParameters.Lists(n, LIMIT_NUM);
            d["Limit Y Dist Level"] = GpsaParameters.Lists("Limit Y Dist Level", LIMIT_NUM, () => new AmplitudeParameter("Value", 0, -170, 230));
            d["Update Delta Limits"] = new ImmediateAction("Update Delta Limits", new Action(() => Compute()));
            d["LimitParamFactory"] = new LimitLineStateFactory(d, "Limit X Dist Level", "Limit Y Dist Level", "Limit X Prblty", "Limit Y Prblty");
            d["Delete All Limits"] = new ImmediateAction("Delete All Limits", new Action(() => {
                GpsaParameters.SetAll((IParameterArray)d["LimitDisplay"], false); Compute(); }));
            // Signal list: the signals, their marks and comments, sorted by a key; measured at all of them or the marked ones.
            d["APD Signal List Comment"] = new SAListParameter<string>("APD Signal List Comment");
            d["APD Signal List Unsorted Comment"] = new SAListParameter<string>("APD Signal List Unsorted Comment");
            SignalListDataHandler = new SignalListDataHandler(d);
            // Freq to List appends a signal at the center frequency; Freq to Signal puts the selected signal there (or adds one).
            d["FreqToList"] = new ImmediateAction("FreqToList", new Action(() => SignalListDataHandler.AddSignal(Number("Center Frequency"), NoisePower)));
            d["FreqToSignal"] = new ImmediateAction("FreqToSignal", new Action(() => {
                int selected = ((IIntParameter)d["Selected Signal"]).Value;
                SAListParameter<double> freq = (SAListParameter<double>)d["Signal List NFrequency"];
                if (selected == 0) { SignalListDataHandler.AddSignal(Number("Center Frequency"), NoisePower); return; }
                double[] values = freq.Value.ToArray();
                values[selected - 1] = Number("Center Frequency");
                freq.Value = values;
            }));
            GpsaParameters.First(d, "Sort Signal By", typeof(SortSignalBy));
            GpsaParameters.First(d, "Meas Control", typeof(MeasControl));
            // Markers on the APD traces: x the level, y the probability.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -170, 30);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", MarkerCount, 0, -170, 30);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, TRACE_SIZE);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            d[NameStrings.MarkerXNormal] = new AmplitudeParameterArray(NameStrings.MarkerXNormal, MarkerCount, 0, -170, 30);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(TraceType), TraceType.Current);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MarkerCount);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            // The marker panel's type keys (Normal, Delta, Off) and the kind the handler reads: a delta marker is the screen's
            // RefMrkDelta, drawn against its reference marker (the next one).
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerType"] = new EnumParameterArray("MarkerType", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            MarkerDataHandler = new MarkerDataHandler(d, (trace, x) => Exceeding(x)) { DeltaXRelative = true };
            // Each marker's value (MarkerYValue, which the readout shows) is the probability of exceeding its level (a delta
            // marker's less its reference's).
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                ((IParameterArray)d["MarkerTypeEnum"])[m].AfterValueChanged += (s, e) => OnMarkerTypeChanged(m);
                ((IDoubleParameterArray)d["MarkerXValue"])[m].AfterValueChanged += (s, e) => MarkerValue(m);
                ((IBooleanParameterArray)d["MarkerState"])[m].AfterValueChanged += (s, e) => MarkerValue(m);
            }
            LimitHandler = new ApdLimitHandler();
            // The limit table editor shows while it is on: the view follows its state.
            ((IBooleanParameter)d["LimitsTableEditorState"]).AfterValueChanged += (s, e) =>
                ((IEnumParameter)d["ViewType"]).Value = ((IBooleanParameter)d["LimitsTableEditorState"]).Value ? ViewType.Table : ViewType.Meas;
            // Its traces are what File > Export and Import write to and read from a file (one line a trace).
            (InstrumentServiceProvider.GetService<ISaveRecallService>() as SaveRecallService)?.Register(TraceDataContainerType, WriteTraces, ReadTraces);
            RememberPresets();
            Follow((s, e) => Compute(), NameStrings.ApdRefLevel, NameStrings.XScalePerDiv, "Resolution Band Width", "Mechanical Atten", "LimitTest");
            foreach (string n in new[] { "LimitDisplay", "APD Method", "Dist Level At Prblty", "Prblty At Dist Level" })
                foreach (IDataObject p in (System.Collections.IEnumerable)d[n]) p.AfterValueChanged += (s, e) => Compute();
            Compute();
        }

        private void MarkerValue(int marker) {
            bool delta = MarkerDataHandler.GetMarkerType(marker) == MarkerDepInfos.MarkerType.RefMrkDelta;
            ((IDoubleParameterArray)DataDictionary["MarkerYValue"])[marker].Value = MarkerDataHandler.GetMarkerAbsYPosition(marker)
                - (delta ? MarkerDataHandler.GetMarkerAbsYPosition(MarkerDataHandler.GetMarkerReference(marker)) : 0);
        }

        // A marker given a type is on (Off turns it off); one made delta turns its reference on where it stands, and its X
        // (MarkerXValue, which the readout shows) is then its distance from its reference; it stays where it stood.
        private void OnMarkerTypeChanged(int marker) {
            IDataDictionary d = DataDictionary;
            double x = MarkerDataHandler.GetMarkerAbsXPosition(marker);
            MarkerDepInfos.MarkerType type = (MarkerDepInfos.MarkerType)((IEnumParameterArray)d["MarkerTypeEnum"])[marker].Value;
            ((IEnumParameterArray)d["MarkerType"])[marker].Value = type == MarkerDepInfos.MarkerType.Delta ? MarkerDepInfos.MarkerType.RefMrkDelta : type;
            int reference = MarkerDataHandler.GetMarkerReference(marker);
            if (type == MarkerDepInfos.MarkerType.Delta && reference != marker) {
                ((IDoubleParameterArray)d["MarkerXValue"])[reference].Value = x;
                ((IBooleanParameterArray)d["MarkerState"])[reference].Value = true;
            }
            ((IDoubleParameterArray)d["MarkerXValue"])[marker].Value = type == MarkerDepInfos.MarkerType.Delta && reference != marker ? 0 : x;
            ((IBooleanParameterArray)d["MarkerState"])[marker].Value = type != MarkerDepInfos.MarkerType.Off;
            MarkerValue(marker);
        }

        public object SyncRoot { get { return _syncRoot; } }
        public MarkerDataHandler MarkerDataHandler { get; private set; }
        public ApdLimitHandler LimitHandler { get; private set; }
        public SignalListDataHandler SignalListDataHandler { get; private set; }

        /// <summary>Mean noise power at the input in dBm: kTB in the RBW, a 20 dB noise figure and the attenuation.</summary>
        public double NoisePower { get { return -174 + 10 * Math.Log10(Math.Max(1, Number("Resolution Band Width"))) + 20 + Number("Mechanical Atten"); } }

        /// <summary>Probability that the Rayleigh envelope exceeds level dBm.</summary>
        public double Exceeding(double level) { return Math.Exp(-Math.Pow(10, (level - NoisePower) / 10)); }

        /// <summary>The level in dBm that the envelope exceeds with probability p.</summary>
        public double LevelAt(double p) { return NoisePower + 10 * Math.Log10(-Math.Log(p)); }

        /// <summary>The trace of an index (Measured 0, Measured2 1, ExceededLimit 2) or all (3), one line a trace of comma-separated values.</summary>
        private string WriteTraces(int index) {
            if (index < 0 || index > TRACE_NUM) throw new ArgumentOutOfRangeException("index");
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            for (int i = 0; i < TRACE_NUM; i++)
                if (index == TRACE_NUM || index == i) {
                    List<string> values = new List<string>();
                    foreach (double v in _traces[i].Value)
                        values.Add(v.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
                    text.AppendLine(string.Join(",", values));
                }
            return text.ToString();
        }

        /// <summary>Reads the first line that WriteTraces wrote into the trace of an index (Measured 0, Measured2 1), and has it drawn.</summary>
        private void ReadTraces(int index, string text) {
            if (index < 0 || index >= TRACE_NUM) throw new ArgumentOutOfRangeException("index");
            string line = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0];
            lock (_syncRoot)
                _traces[index].Value = Array.ConvertAll(line.Split(','), v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
            // The view redraws a trace whose Force Update is set.
            ((IBooleanParameterArray)DataDictionary["Force Update"])[index].Value = true;
        }

        /// <summary>The x axis (ten divisions up to the reference level, as the view draws it), the measured trace and each limit's verdict.</summary>
        public void Compute() {
            lock (_syncRoot) {
                IDataDictionary d = DataDictionary;
                double start = Number(NameStrings.ApdRefLevel) - 10 * Number(NameStrings.XScalePerDiv), step = 10 * Number(NameStrings.XScalePerDiv) / (TRACE_SIZE - 1);
                List<double> x = new List<double>(), y = new List<double>();
                for (int i = 0; i < TRACE_SIZE; i++) {
                    x.Add(start + i * step);
                    y.Add(Exceeding(start + i * step));
                }
                ((SAListParameter<double>)d[NameStrings.TraceXArray]).Value = x.ToArray();
                ((IAmplitudeParameter)d["Start Frequency"]).Value = MarkerDataHandler.XStart = x[0];
                ((IAmplitudeParameter)d["Stop Frequency"]).Value = MarkerDataHandler.XStop = x[TRACE_SIZE - 1];
                _traces[0].Value = y.ToArray();
                _traces[1].Value = y.ToArray();
                for (int i = 0; MarkerDataHandler != null && i < MarkerCount; i++) MarkerValue(i);
                bool test = ((IBooleanParameter)d["LimitTest"]).Value;
                IBooleanParameterArray on = (IBooleanParameterArray)d["LimitDisplay"];
                IEnumParameterArray method = (IEnumParameterArray)d["APD Method"];
                IEnumParameterArray prob = (IEnumParameterArray)d["Dist Level At Prblty"];
                IAmplitudeParameterArray level = (IAmplitudeParameterArray)d["Prblty At Dist Level"];
                for (int i = 0; i < LIMIT_NUM; i++) {
                    LimitHandler.LimitOn[i] = on[i].Value;
                    double p = Probabilities[(int)prob[i].Value], l = level[i].Value;
                    LimitHandler.DistLevelLimit[i] = l;
                    LimitHandler.PrbltyLimit[i] = p;
                    // Disturbance level method: the level exceeded with probability p must stay under the limit level.
                    // Probability method: the probability of exceeding the limit level must stay under p.
                    LimitHandler.DistLevelOverLimit[i] = LevelAt(p) - l;
                    LimitHandler.PrbltyOverLimit[i] = Exceeding(l) - p;
                    bool fail = (APDMethod)method[i].Value == APDMethod.Probability ? Exceeding(l) > p : LevelAt(p) > l;
                    LimitHandler.LimitPass[i] = !(test && on[i].Value) ? 0 : fail ? 2 : 1;
                    LimitHandler.XPos[i] = new[] { l };
                    LimitHandler.YPos[i] = new[] { p };
                }
                for (int t = 0; t < TRACE_NUM; t++) {
                    int verdict = 0;
                    for (int i = 0; i < LIMIT_NUM; i++)
                        if (LimitHandler.TestTrace[i] == t && LimitHandler.LimitPass[i] != 0) verdict = Math.Max(verdict, LimitHandler.LimitPass[i]);
                    LimitHandler.TracePass[t] = verdict;
                }
            }
        }
    }

    /// <summary>The APD limits' state and verdicts (LimitPass: 0 no verdict, 1 pass, 2 fail).</summary>
    public class ApdLimitHandler {
        public bool[] LimitOn = new bool[ApdMeasurement.LIMIT_NUM];
        public int[] LimitPass = new int[ApdMeasurement.LIMIT_NUM];
        public int[] TestTrace = new int[ApdMeasurement.LIMIT_NUM];
        public int[] TracePass = new int[ApdMeasurement.TRACE_NUM];
        public double[][] XPos = new double[ApdMeasurement.LIMIT_NUM][];
        public double[][] YPos = new double[ApdMeasurement.LIMIT_NUM][];
        public double[] DistLevelLimit = new double[ApdMeasurement.LIMIT_NUM];
        public double[] PrbltyLimit = new double[ApdMeasurement.LIMIT_NUM];
        public double[] DistLevelOverLimit = new double[ApdMeasurement.LIMIT_NUM];
        public double[] PrbltyOverLimit = new double[ApdMeasurement.LIMIT_NUM];
    }
}
