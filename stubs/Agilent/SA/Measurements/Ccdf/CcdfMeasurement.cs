// Stand-in for the host's CCDF measurement: the swept front end's settings, the CCDF settings
// (information bandwidth, counts, x scale, trace visibility) and results computed from them: a
// Gaussian noise-like signal of -10 dBm average power, clipped where the analyzer overloads (5 dB
// above the reference level); its CCDF in percent over 0 to 50 dB above the average, measured only
// down to the probability one sample in the target counts gives; the Gaussian reference curve; the
// powers at 10 % ... 0.0001 % and the peak.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Ccdf {
    public class CcdfMeasurement : SweptMeasurementBase {
        public const int MarkerCount = 12;
        public const int Points = 5001;
        /// <summary>Average power of the stand-in's signal at the input, in dBm.</summary>
        public const double SignalPower = -10;

        private readonly object _syncRoot = new object();
        private readonly SAListParameterArray<double> _traces = new SAListParameterArray<double>("ResultTraceArray", 3);

        public CcdfMeasurement() : this(MeasMode.BasicCcdf) {
        }

        public CcdfMeasurement(MeasMode mode) : this(mode, "SA") {
        }

        /// <summary>The CCDF measurement of the mode named modeName (the name of its dictionary's parent, the mode's own).</summary>
        public CcdfMeasurement(MeasMode mode, string modeName) : base("Ccdf") {
            MeasurementMode = mode;
            IDataDictionary d = DataDictionary;
            AddChannelPlan(d, modeName);
            GpsaParameters.Enum(d, Names.RadioStandard, Agilent.SA.Types.RadioStandard.None);
            GpsaParameters.Freq(d, NameStrings.InformationBw, 5e6, 10e3, 10e6);
            GpsaParameters.Rel(d, NameStrings.XScalePerDiv, 2, 0.1, 20);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Bool(d, NameStrings.RefTraceVisible, false);
            GpsaParameters.Bool(d, NameStrings.GaussTraceVisible, false);
            GpsaParameters.Int(d, NameStrings.TargetCounts, 10000000, 1000, 2000000000);
            GpsaParameters.Int(d, NameStrings.CurrentCounts, 0, 0, 2000000000);
            GpsaParameters.Time(d, NameStrings.MeasInterval, 1e-3, 1e-6, 10);
            GpsaParameters.Int(d, NameStrings.MeasCycles, 1, 1, 1000);
            d["ResultTraceArray"] = _traces;
            GpsaParameters.Amp(d, NameStrings.AveragePowDbm, double.NaN, -1000, 1000);
            foreach (string n in new[] { NameStrings.AveragePowPercent, NameStrings.TenPerValue, NameStrings.OnePerValue,
                NameStrings.OneTenthPerValue, NameStrings.OneHundredthPerValue, NameStrings.OneThousandthPerValue,
                NameStrings.TenThousandthPerValue, NameStrings.PeakRelValue, NameStrings.PeakAbsValue })
                GpsaParameters.Double(d, n, double.NaN, -1000, 1000);
            // Markers on the CCDF traces: x in dB above the average power, y the probability in percent.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            // (a delta marker's from its reference marker's, either side)
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -50, 50);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, Points);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            // a probability, written with no unit (the screen adds its percent sign).
            foreach (AmplitudeParameter y in (System.Collections.IEnumerable)d["MarkerYValue"])
                y.Unit = null;
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTrace), MarkerTrace.Measured);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MarkerCount);
            MarkerDataHandler = new CcdfMarkerDataHandler(MarkerCount, d, (i, x) => {
                double[] trace = _traces[(int)(MarkerTrace)((IEnumParameterArray)d["MarkerTraceEnum"])[i].Value - 1].Value.ToArray();
                return trace.Length == 0 ? double.NaN : trace[Point(x, trace.Length)];
            });
            for (int i = 0; i < MarkerCount; i++) {
                int m = i;
                ((IParameterArray)d["MarkerTypeEnum"])[m].AfterValueChanged += (s, e) => OnMarkerTypeChanged(m);
            }
            // A marker reads its trace at its x: whenever it is turned on, moved or put on another trace.
            foreach (string n in new[] { "MarkerState", "MarkerXValue", "MarkerTraceEnum" })
                foreach (object p in (System.Collections.IEnumerable)d[n])
                    ((IDataObject)p).AfterValueChanged += (s, e) => ResolveMarkers();
            // LTE-Advanced TDD: the uplink/downlink allocation of each component carrier and their count.
            if (modeName == "LTE-Advanced TDD") {
                d["ModeUlDlAlloc"] = new EnumParameterArray("ModeUlDlAlloc", 5, typeof(LteUlDlAllocationType), LteUlDlAllocationType.Type0Config);
                GpsaParameters.Int(d, "NumComponentCarriers", 1, 1, 5);
            }
            if (mode == MeasMode.TdScdma) {
                // The TD-SCDMA slot view: the nine slots of the 5 ms subframe (TS0, DwPTS, UpPTS, TS1..TS6) at 1.28 Mcps,
                // each one's start and width, the first slot analysed and the number of slots.
                double[] chips = { 0, 864, 1056, 1216, 2080, 2944, 3808, 4672, 5536 }, widths = { 864, 96, 160, 864, 864, 864, 864, 864, 864 };
                ListParameter start = GpsaParameters.Put(d, new ListParameter(NameStrings.SlotStartTime, typeof(double), new TimeParameter("Value", 0, 0, 1)));
                ListParameter width = GpsaParameters.Put(d, new ListParameter(NameStrings.SlotWidthTime, typeof(double), new TimeParameter("Value", 0, 0, 1)));
                for (int i = 0; i < chips.Length; i++) {
                    start.Value.Add(chips[i] / 1.28e6);
                    width.Value.Add(widths[i] / 1.28e6);
                }
                GpsaParameters.Enum(d, "Analysis TimeSlot", Agilent.SA.Types.StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts0);
                GpsaParameters.Int(d, NameStrings.SlotNum, 1, 1, 9);
            }
            if (mode == MeasMode.TdLte || mode == MeasMode.TdScdma) {
                // The TDD LTE slot view: the RF envelope over a 20 ms frame and its margins, and the measured interval's offset in it.
                GpsaParameters.Bool(d, NameStrings.SlotViewState, false);
                GpsaParameters.Time(d, NameStrings.SlotViewDspMargin, 1e-3, 0, 10e-3);
                GpsaParameters.Time(d, NameStrings.SlotViewSampleTime, 10e-6, 1e-6, 1e-3);
                GpsaParameters.Time(d, "LTETDD_CCDF_Meas_Meas Offset", 0, 0, 20e-3);
                d[NameStrings.RfEnvelopeTrace] = new SAListParameter<float>(NameStrings.RfEnvelopeTrace);
            }
            // Multi-standard radio: the carrier configuration of its frequency panel.
            if (mode == MeasMode.Msr) {
                GpsaParameters.FillLteAdvCarrier(d);
                Msr.MsrCarrierParameters.Fill(d, 12);
            }
            RememberPresets();
            Follow((s, e) => Compute(), NameStrings.TargetCounts, "ReferenceLevel");
            if (mode == MeasMode.TdLte || mode == MeasMode.TdScdma)
                Follow((s, e) => Compute(), NameStrings.SlotViewDspMargin, NameStrings.SlotViewSampleTime);
            if (mode == MeasMode.TdScdma)
                Follow((s, e) => Compute(), "Analysis TimeSlot", NameStrings.SlotNum);
            Compute();
        }

        public MeasMode MeasurementMode { get; private set; }
        public object SyncRoot { get { return _syncRoot; } }
        /// <summary>Set when new results are there to draw; the view clears it.</summary>
        public bool ResultsUpdated { get; set; }
        public CcdfMarkerDataHandler MarkerDataHandler { get; private set; }
        private readonly bool[] _delta = new bool[MarkerCount];

        private static int Point(double x, int length) { return (int)Math.Max(0, Math.Min(length - 1, Math.Round(x / 50.0 * Points))); }

        // A marker made delta turns its reference on where it stands and reads 0 from it; made normal again, it keeps its place.
        private void OnMarkerTypeChanged(int marker) {
            bool delta = MarkerDataHandler.IsDelta(marker);
            if (delta == _delta[marker]) return;
            _delta[marker] = delta;
            IDataDictionary d = DataDictionary;
            IDoubleParameterArray xs = (IDoubleParameterArray)d["MarkerXValue"];
            int r = MarkerDataHandler.GetMarkerReference(marker) - 1;
            if (!delta) {
                xs[marker].Value += xs[r].Value;
                return;
            }
            if (MarkerDataHandler.GetMarkerType(r) != MarkerDepInfos.MarkerType.Normal) ((IEnumParameterArray)d["MarkerTypeEnum"])[r].Value = MarkerDepInfos.MarkerType.Normal;
            ((IParameterArray)d["MarkerTraceEnum"])[r].Value = ((IParameterArray)d["MarkerTraceEnum"])[marker].Value;
            xs[r].Value = xs[marker].Value;
            ((IBooleanParameterArray)d["MarkerState"])[r].Value = true;
            xs[marker].Value = 0;
            ResolveMarkers();
        }

        /// <summary>The Gaussian CCDF in percent at x dB above the average power.</summary>
        public static double Gaussian(double x) {
            return 100 * Math.Exp(-Math.Pow(10, x / 10));
        }

        /// <summary>The measured CCDF in percent at x dB: the Gaussian curve, nothing above the
        /// clip level, and nothing below the probability of one sample in counts.</summary>
        public static double Measured(double x, double headroom, double counts) {
            double p = x > headroom ? 0 : Gaussian(x);
            return p < 100 / counts ? 0 : p;
        }

        /// <summary>The level in dB above the average where the measured CCDF falls to percent, or NaN where not measured.</summary>
        public static double LevelAt(double percent, double headroom, double counts) {
            if (percent < 100 / counts) return double.NaN;
            return Math.Min(headroom, 10 * Math.Log10(-Math.Log(percent / 100)));
        }

        /// <summary>The mode named modeName as the parent of the dictionary; a digital video mode's channel plan and channel, which tunes the center frequency.</summary>
        internal static void AddChannelPlan(IDataDictionary d, string modeName) {
            ((DataDictionary)d).Parent = new DataDictionary(modeName);
            if (modeName != "SA") {
                // The digital video modes tune by channel: the analog channel table, each standard's band plan, the channel.
                GpsaParameters.Enum(d, "DVB Channel Table", DVBCommonStateFactory.enumChannelTable.NTSC_M);
                GpsaParameters.Enum(d, "DVB NTSC-M Table", DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Air);
                GpsaParameters.Enum(d, "DVB NTSC-J Table", DVBCommonStateFactory.enumNTSCJTable.Air);
                GpsaParameters.Enum(d, "DVB NTSC-B Table", DVBCommonStateFactory.enumNTSCBTable.VHF_2_4);
                GpsaParameters.Enum(d, "DVB Pal-M Table", DVBCommonStateFactory.enumPALMTable.AIR);
                GpsaParameters.Enum(d, "DVB Pal-I Table", DVBCommonStateFactory.enumPALITable.DVBChannelI2);
                GpsaParameters.Enum(d, "DVB Pal-B/G Table", DVBCommonStateFactory.enumPALBGTable.DVBChannelB3);
                GpsaParameters.Enum(d, "DVB Pal-D/K Table", DVBCommonStateFactory.enumPALDKTable.DVBChannelD);
                GpsaParameters.Double(d, "DVB Channel Number", 21, 0, 200);
                GpsaParameters.Int(d, "DVB Channel Number Step", 1, 1, 100);
                GpsaParameters.Enum(d, "Input Port", Agilent.SA.Types.SignalInput.RF);
                // A channel of the plan tunes the center frequency to it.
                ((IDataObject)d["DVB Channel Number"]).AfterValueChanged += (s, e) => TuneToChannel(d);
            }
        }

        private static void TuneToChannel(IDataDictionary d) {
            System.Collections.Hashtable plan = null;
            string name = null;
            new DVBUtilities().GetPlanTable(d, ref plan, ref name);
            int channel = (int)Math.Ceiling(((IDoubleParameter)d["DVB Channel Number"]).Value);
            System.Collections.Hashtable entry = plan[name + "." + channel] as System.Collections.Hashtable;
            if (entry != null)
                ((IFrequencyParameter)d["Center Frequency"]).Value = (double)entry[name + "." + channel + "." + DVBUtilities.Name_ChanCF];
        }

        /// <summary>Copies the measured trace to the reference trace.</summary>
        public void StoreRefTrace() {
            _traces[2].Value = _traces[0].Value.ToArray();
        }

        public void Compute() {
            double counts = ((IIntParameter)DataDictionary[NameStrings.TargetCounts]).Value;
            double headroom = ((IAmplitudeParameter)DataDictionary["ReferenceLevel"]).Value + 5 - SignalPower;
            double[] measured = new double[Points], gauss = new double[Points];
            for (int i = 0; i < Points; i++) {
                double x = 50.0 * i / Points;
                measured[i] = Measured(x, headroom, counts);
                gauss[i] = Gaussian(x);
            }
            double peak = LevelAt(100 / counts, headroom, counts);
            lock (_syncRoot) {
                _traces[0].Value = measured;
                _traces[1].Value = gauss;
                ((IIntParameter)DataDictionary[NameStrings.CurrentCounts]).Value = (int)counts;
                ((IAmplitudeParameter)DataDictionary[NameStrings.AveragePowDbm]).Value = headroom < 0 ? SignalPower + headroom : SignalPower;
                Set(NameStrings.AveragePowPercent, headroom < 0 ? 0 : Gaussian(0));
                Set(NameStrings.TenPerValue, LevelAt(10, headroom, counts));
                Set(NameStrings.OnePerValue, LevelAt(1, headroom, counts));
                Set(NameStrings.OneTenthPerValue, LevelAt(0.1, headroom, counts));
                Set(NameStrings.OneHundredthPerValue, LevelAt(0.01, headroom, counts));
                Set(NameStrings.OneThousandthPerValue, LevelAt(0.001, headroom, counts));
                Set(NameStrings.TenThousandthPerValue, LevelAt(0.0001, headroom, counts));
                Set(NameStrings.PeakRelValue, peak);
                Set(NameStrings.PeakAbsValue, SignalPower + peak);
                SAListParameter<float> envelope = DataDictionary[NameStrings.RfEnvelopeTrace] as SAListParameter<float>;
                if (envelope != null)
                    envelope.Value = Envelope(headroom);
                ResultsUpdated = true;
            }
            ResolveMarkers();
        }

        /// <summary>Each marker that is on takes its trace's point nearest its x: the point's index and its probability in percent
        /// (a delta marker's less its reference's).</summary>
        public void ResolveMarkers() {
            IDataDictionary d = DataDictionary;
            IBooleanParameterArray states = (IBooleanParameterArray)d["MarkerState"];
            IDoubleParameterArray positions = (IDoubleParameterArray)d["MarkerXPosition"];
            IEnumParameterArray traces = (IEnumParameterArray)d["MarkerTraceEnum"];
            IAmplitudeParameterArray ys = (IAmplitudeParameterArray)d["MarkerYValue"];
            lock (_syncRoot)
                for (int i = 0; i < MarkerCount; i++) {
                    if (!states[i].Value) continue;
                    double[] trace = _traces[(int)(MarkerTrace)traces[i].Value - 1].Value.ToArray();
                    if (trace.Length == 0) continue;
                    int k = Point(MarkerDataHandler.GetMarkerAbsXPosition(i), trace.Length);
                    positions[i].Value = k;
                    ys[i].Value = trace[k] - (MarkerDataHandler.IsDelta(i) ? MarkerDataHandler.GetMarkerAbsYPosition(MarkerDataHandler.GetMarkerReference(i) - 1) : 0);
                }
        }

        /// <summary>The RF envelope in dBm across the frame (TD-SCDMA: the subframes the measured slots span) and its margins, one sample a sample time: the noise-like
        /// signal's power, exponentially distributed about its average (the Gaussian CCDF), clipped at the headroom.</summary>
        private float[] Envelope(double headroom) {
            // A TD-SCDMA capture holds two 5 ms subframes where the measured slots run past the subframe's nine (one
            // subframe and 0.5 ms, which the slot view leaves out, where not), a TDD LTE one a 20 ms frame.
            double frame = 20e-3;
            if (MeasurementMode == MeasMode.TdScdma)
                frame = Convert.ToInt32(((IDataObject)DataDictionary["Analysis TimeSlot"]).Value) + ((IIntParameter)DataDictionary[NameStrings.SlotNum]).Value > 9 ? 10e-3 : 5.5e-3;
            double span = frame + 2 * ((ITimeParameter)DataDictionary[NameStrings.SlotViewDspMargin]).Value;
            int n = Math.Max(1, (int)Math.Round(span / ((ITimeParameter)DataDictionary[NameStrings.SlotViewSampleTime]).Value));
            Random random = new Random(1);
            float[] v = new float[n];
            for (int i = 0; i < n; i++)
                v[i] = (float)(SignalPower + Math.Min(headroom, 10 * Math.Log10(-Math.Log(1 - random.NextDouble()))));
            return v;
        }

        private void Set(string name, double value) {
            ((IDoubleParameter)DataDictionary[name]).Value = value;
        }
    }
}
