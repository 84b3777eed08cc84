// Stand-in for the host's monitor spectrum measurement: a swept measurement of three result traces
// across the set span, its input a carrier at the channel (centre) frequency (Carrier). Each change of a setting sweeps again: the traces go to ResultTraceArray and
// the trace holders, the zero span (gate view) trace is the level at the centre frequency over the
// gate view sweep time, and ResultsUpdated tells the view to draw them.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;
using Agilent.SA.Types;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class MonitorSpecMeasurement : GPSAMeasurement {
        public const int TRACE_NUM = 3;
        private const int GatePoints = 1001;

        private readonly object _syncRoot = new object();
        private bool _computing;

        public MonitorSpecMeasurement() {
            IDataDictionary d = DataDictionary;
            Bool(d, "GateView", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "AutoScale", true);
            Time(d, "GateViewSweepTime", 0.001, 1e-6, 6000);
            Enum(d, "MeasSweepTypeUI", SweepTypeUI.Swept);
            // The monitor's measurement bar names the free run trigger FreeRun.
            Enum(d, "TriggerSource", Agilent.SA.Types.TriggerSource.FreeRun);
            d["ResultTraceArray"] = new SAListParameterArray<float>("ResultTraceArray", TRACE_NUM);
            d["NumValidBucket"] = new IntParameterArray("NumValidBucket", TRACE_NUM, 0, 0, int.MaxValue);
            d["TraceUpdateArray"] = new BooleanParameterArray("TraceUpdateArray", TRACE_NUM, true);
            d["TraceVisibleArray"] = new BooleanParameterArray("TraceVisibleArray", TRACE_NUM, true);
            // Bandwidths, averaging, the y reference and the settings the monitor's panels bind.
            Freq(d, "Video Bandwidth", 3e6, 1, 8e6);
            Bool(d, "Video Bandwidth Auto", true);
            Bool(d, "Resolution Bandwidth Auto", true);
            Bool(d, NameStrings.VbwRbwRatioAuto, true);
            Bool(d, NameStrings.SpanRbwRatioAuto, true);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exponential);
            Enum(d, "Freq Conversion Type", Agilent.SA.Types.FreqConversionType.Auto);
            Enum(d, "YRefPosition", YRefPosition.Top);
            d["MeasConfig"] = new MeasConfig { UseCFStep = true, SupportAmpcor = false };
            ((System.Collections.Hashtable)d["PlatformDatabase"])["PreselHwExists"] = false;
            d[NameStrings.TraceTypeArray] = new EnumParameterArray(NameStrings.TraceTypeArray, TRACE_NUM, typeof(Agilent.SA.Types.TraceType), Agilent.SA.Types.TraceType.ClearWrite);
            // The markers: state, position (x as a frequency and as a point), level, trace and band function.
            int markers = MarkerGroup.Count;
            BooleanParameterArray states = new BooleanParameterArray("MarkerState", markers, false);
            d["MarkerState"] = states;
            // A marker is on while its type is Normal or Delta (the marker panel writes the type).
            EnumParameterArray types = new EnumParameterArray("MarkerTypeEnum", markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTypeEnum"] = types;
            for (int i = 0; i < markers; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
            }
            d["MarkerXValue"] = new FrequencyParameterArray("MarkerXValue", markers, 1e9, -1e12, 1e12);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", markers, 0, 0, 1e6);
            // The marker's level as a number (the screen writes its unit after it).
            AmplitudeParameterArray levels = new AmplitudeParameterArray("MarkerYValue", markers, -100, -1000, 1000);
            d["MarkerYValue"] = levels;
            for (int i = 0; i < markers; i++) levels[i].FormatString = "{0:F2} ";
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", markers, typeof(MarkerTraceEnum), MarkerTraceEnum.TRACE_1);
            d[NameStrings.MarkerFunctionType] = new EnumParameterArray(NameStrings.MarkerFunctionType, markers, typeof(MarkerFunctionType), MarkerFunctionType.Off);
            d[NameStrings.MarkerBandSpan] = new FrequencyParameterArray(NameStrings.MarkerBandSpan, markers, 1e6, 0, 1e12);
            d[NameStrings.MarkerBandLeft] = new FrequencyParameterArray(NameStrings.MarkerBandLeft, markers, 5e5, 0, 1e12);
            d[NameStrings.MarkerBandRight] = new FrequencyParameterArray(NameStrings.MarkerBandRight, markers, 5e5, 0, 1e12);
            ResultTraceHolders = new TraceHolder[TRACE_NUM];
            for (int i = 0; i < TRACE_NUM; i++)
                ResultTraceHolders[i] = new TraceHolder();
            ZeroSpanTraceHolder = new ZeroSpanTraceHolder();
            MarkerDataHandler = new MonitorSpectrumMarkerDataHandler(this);
            Engine.Signal = Carrier;
            // A marker turned Delta turns its reference marker (Relative To) on where it stands, on its trace, and holds its
            // offset from it (none at first); a marker's level follows its position, type and trace.
            for (int i = 0; i < markers; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => {
                    int r = MarkerDataHandler.GetMarkerReference(m) - 1;
                    if (!MarkerDepInfos.MarkerType.Delta.Equals(types[m].Value) || r == m || r < 0 || r >= markers) return;
                    ((IParameterArray)d["MarkerTraceEnum"])[r].Value = ((IParameterArray)d["MarkerTraceEnum"])[m].Value;
                    ((IDoubleParameterArray)d["MarkerXValue"])[r].Value = ((IDoubleParameterArray)d["MarkerXValue"])[m].Value;
                    types[r].Value = MarkerDepInfos.MarkerType.Normal;
                    ((IDoubleParameterArray)d["MarkerXValue"])[m].Value = 0;
                };
                foreach (string name in new[] { "MarkerXValue", "MarkerTypeEnum", "MarkerTraceEnum" })
                    ((IParameterArray)d[name])[m].AfterValueChanged += (s, e) => MarkerDataHandler.SyncMarkerY(m);
            }
            foreach (string name in new List<string>(((DataDictionary)d).Names)) {
                IParameter p = d[name] as IParameter;
                if (p != null && !name.EndsWith("Array", StringComparison.Ordinal) && name != "NumValidBucket" && name != "DirtyMarker")
                    p.AfterValueChanged += (s, e) => Compute();
            }
            GpsaParameters.RememberPresets(d);
            Compute();
        }

        /// <summary>The monitor of a mode that follows a radio standard (the measurement bar shows it).</summary>
        public MonitorSpecMeasurement(Agilent.SA.Types.RadioStandard standard) : this() {
            Enum(DataDictionary, Agilent.SA.Names.RadioStandard, standard).GetEnumMemberInfo(Agilent.SA.Types.RadioStandard.TDScdma).DisplayName = "TD-SCDMA";
            GpsaParameters.RememberPresets(DataDictionary);
        }

        /// <summary>The WLAN mode's monitor: the WLAN radio standard its measurement bar shows.</summary>
        public MonitorSpecMeasurement(WLANRadioStandard wlanStandard) : this(Agilent.SA.Types.RadioStandard.Wlan80211a) {
            Enum(DataDictionary, "WLANRadioStd", wlanStandard);
            GpsaParameters.RememberPresets(DataDictionary);
        }

        /// <summary>The WiMAX OFDMA mode's monitor: the standard and the profile its measurement bar shows the bandwidth of.</summary>
        public MonitorSpecMeasurement(WimaxOfdmaRadioStandard ofdmaStandard) : this() {
            FillWimaxProfiles(DataDictionary, ofdmaStandard);
            GpsaParameters.RememberPresets(DataDictionary);
        }

        /// <summary>The WiMAX OFDMA standard and profiles the WiMAX measurement bar reads.</summary>
        public static void FillWimaxProfiles(IDataDictionary d, WimaxOfdmaRadioStandard ofdmaStandard) {
            Enum(d, "WimaxOfdmaRadioStd", ofdmaStandard);
            Enum(d, "WimaxOfdmaPredefY05", WimaxOfdmaPredefBW05.PredefBW05_10);
            Enum(d, "WimaxOfdmaPredefWiBro", WimaxOfdmaPredefWibro.Predef_20MHz);
        }

        /// <summary>The input's level (dBm in the RBW) at f: a carrier of ChannelBandwidth at the channel (centre) frequency.</summary>
        protected virtual double Carrier(double f) {
            return CarrierLevel(f, ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value, ChannelBandwidth);
        }

        /// <summary>The bandwidth of the carrier the monitor sees.</summary>
        protected virtual double ChannelBandwidth { get { return 5e6; } }

        /// <summary>The level (dBm in the RBW) of a carrier 10 dB below the reference level, flat over bw around center and falling
        /// 30 dB a tenth of bw outside it, at the point of f's sweep bucket nearest the carrier (a peak detector: a carrier narrower
        /// than a bucket still shows).</summary>
        protected double CarrierLevel(double f, double center, double bw) {
            IDataDictionary d = DataDictionary;
            double rbw = ((IFrequencyParameter)d["Resolution Band Width"]).Value;
            double half = Math.Max(0, ((IFrequencyParameter)d["Stop Frequency"]).Value - ((IFrequencyParameter)d["Start Frequency"]).Value)
                / Math.Max(1, ((IIntParameter)d["Sweep Points"]).Value - 1) / 2;
            double outside = Math.Max(0, Math.Abs(Math.Max(f - half, Math.Min(f + half, center)) - center) - bw / 2);
            return ((IDoubleParameter)d["ReferenceLevel"]).Value - 10 + 10 * Math.Log10(Math.Min(rbw, bw) / bw) - 300 * outside / bw;
        }

        public object SyncRoot { get { return _syncRoot; } }

        /// <summary>Set when new results are in; the view clears it once it has drawn them.</summary>
        public bool ResultsUpdated { get; set; }

        public TraceHolder[] ResultTraceHolders { get; private set; }
        public ZeroSpanTraceHolder ZeroSpanTraceHolder { get; private set; }
        public MonitorSpectrumMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Restore Meas Defaults: every setting back to its preset, then a new sweep.</summary>
        public override void Preset() {
            GpsaParameters.Preset(DataDictionary);
            Compute();
        }

        /// <summary>Full Span: the span set to the widest the analyzer sweeps.</summary>
        public void FullSpan() {
            IFrequencyParameter span = (IFrequencyParameter)DataDictionary["Span"];
            _lastSpan = span.Value;
            span.Value = span.MaxValue;
        }

        /// <summary>Last Span: the span before the last change made through Full Span.</summary>
        public void LastSpan() {
            IFrequencyParameter span = (IFrequencyParameter)DataDictionary["Span"];
            double last = _lastSpan;
            _lastSpan = span.Value;
            span.Value = last;
        }

        private double _lastSpan = 1e6;

        /// <summary>Clears one result trace (from 1, as the trace panel selects it); it fills again on the next sweep.</summary>
        public void ClearTrace(int trace) {
            int index = trace - 1;
            lock (_syncRoot) {
                ((SAListParameterArray<float>)DataDictionary["ResultTraceArray"])[index].Value = new float[0];
                ResultTraceHolders[index].NumberOfPoints = ResultTraceHolders[index].ValidNumberOfPoints = 0;
                ResultsUpdated = true;
            }
        }

        public void ClearAllTraces() {
            for (int i = 1; i <= TRACE_NUM; i++)
                ClearTrace(i);
        }

        /// <summary>Sweeps from the settings and hands the traces to the view.</summary>
        public void Compute() {
            if (_computing) return;
            _computing = true;
            try {
                lock (_syncRoot) {
                    Engine.Sweep();
                    IDataDictionary d = DataDictionary;
                    double start = ((IFrequencyParameter)d["Start Frequency"]).Value;
                    double span = ((IFrequencyParameter)d["Span"]).Value;
                    SAListParameterArray<float> traces = (SAListParameterArray<float>)d["ResultTraceArray"];
                    IIntParameterArray valid = (IIntParameterArray)d["NumValidBucket"];
                    for (int t = 0; t < TRACE_NUM; t++) {
                        double[] data = Engine.Traces[t].Data ?? Engine.Traces[0].Data;
                        float[] values = new float[data.Length];
                        for (int i = 0; i < data.Length; i++) values[i] = (float)data[i];
                        traces[t].Value = values;
                        valid[t].Value = values.Length;
                        ResultTraceHolders[t].NumberOfPoints = values.Length;
                        ResultTraceHolders[t].ValidNumberOfPoints = values.Length;
                        ResultTraceHolders[t].StartFrequency = start;
                        ResultTraceHolders[t].Span = span;
                    }
                    // The gate view: the level nearest the centre frequency, held over the gate sweep time.
                    float[] first = traces[0].Value;
                    float level = first.Length > 0 ? first[first.Length / 2] : -100;
                    float[] gate = new float[GatePoints];
                    for (int i = 0; i < GatePoints; i++) gate[i] = level;
                    ZeroSpanTraceHolder.TraceIndex = 0;
                    ZeroSpanTraceHolder.Trace = gate;
                    ZeroSpanTraceHolder.DataAmount = GatePoints;
                    ZeroSpanTraceHolder.NumberOfValidPoints = GatePoints;
                    ZeroSpanTraceHolder.SweepTime = ((ITimeParameter)d["GateViewSweepTime"]).Value;
                    for (int i = 0; i < MarkerDataHandler.MarkerCount; i++) MarkerDataHandler.SyncMarkerY(i);
                    ResultsUpdated = true;
                }
            } finally {
                _computing = false;
            }
        }
    }
}
