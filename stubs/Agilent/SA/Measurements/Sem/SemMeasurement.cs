// Stand-in for the host's spectrum emission mask measurement: the swept spectrum of the channel power
// family across the set span; the carrier's total power, PSD and peak in the channel integration BW; five
// offsets (A..E) each side of the carrier from the offset table (start, stop, integration BW, on/off, for a
// base station or a mobile), each measured for its integrated power, PSD and peak, and judged against its
// absolute and relative start limits with the table's fail mask. Result arrays hold the carrier at 0 and 1,
// then offset i's lower side at 2i+2 and upper side at 2i+3.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Measurements.ChannelPower;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem {
    public class SemMeasurement : ChpMeasurementBase {
        public const string ResultTraceArray = "ResultTraceArray";
        public const int Offsets = 5;
        private const int Devices = 2;

        public SemMeasurement() : this(MeasMode.Sem) { }

        public SemMeasurement(MeasMode mode) : this(mode, "SA") { }

        /// <summary>The SEM measurement of the mode named modeName (a digital video mode tunes by channel).</summary>
        public SemMeasurement(MeasMode mode, string modeName) : base(mode, 25e6, 3.84e6) {
            MeasurementMode = mode;
            IDataDictionary d = DataDictionary;
            Agilent.SA.Measurements.Ccdf.CcdfMeasurement.AddChannelPlan(d, modeName);
            d[ResultTraceArray] = new SAListParameterArray<float>(ResultTraceArray, 4);
            if (mode == MeasMode.DigitalVideoSem) {
                // The digital video masks: the limit type of each standard, its channel bandwidth and radio standard.
                GpsaParameters.Enum(d, "LimitTypeForDigitalVideo", enumLimitTypeForDVBTH.LimitTypeManual);
                GpsaParameters.Enum(d, "LimitTypeForISDBT", LimitTypeForISDBT.Manual);
                GpsaParameters.Enum(d, "JEITAStandard", enumJEITAStandard.Auto);
                GpsaParameters.Enum(d, "Radio BW", StateFactoryDigitalVideoModeSetup.enumRadioBW.Bandwidth_8MHz);
                if (modeName == "ISDB-T") GpsaParameters.Enum(d, "Radio Std", ISDBTModeParamStateFactory.enumRadioStd.RadioStandard_1SEG);
            }
            // The view's center and span are the measurement's.
            d["ViewCenterFreq"] = d["Center Frequency"];
            d["ViewSpan"] = d["Span"];
            GpsaParameters.Enum(d, "MeasType", RefType.BTS);
            GpsaParameters.Enum(d, "ViewSelection", ViewSelectionEnum.Power);
            GpsaParameters.Int(d, "RadioDeviceIndex", 0, 0, Devices - 1);
            GpsaParameters.Bool(d, "LimitLine", true);
            GpsaParameters.Bool(d, "PartialUpdateNeeded", false);
            GpsaParameters.Bool(d, "PassFailTotal", true);
            GpsaParameters.Bool(d, "SemAverageState", false);
            GpsaParameters.Int(d, "SemAverageNumber", 10, 1, 10000);
            GpsaParameters.Double(d, "SemAveragePercentage", 0, 0, 100);
            GpsaParameters.Amp(d, "UnitConversionForYAxisUnit", 0, -1000, 1000);
            GpsaParameters.Rel(d, "YScalePerDiv", 10, 0.1, 20);
            if (d["YRefValue"] == null) d["YRefValue"] = d["Reference Level"];
            if (d["YAutoScaling"] == null) GpsaParameters.Bool(d, "YAutoScaling", false);
            // The reference channel of each device: integration BW, span, sweep, RBW, VBW, each with its auto state.
            d["ChanIntegBW"] = new FrequencyParameterArray("ChanIntegBW", Devices, 3.84e6, 100, 2e9);
            d["ChanResBW"] = new FrequencyParameterArray("ChanResBW", Devices, 30e3, 1, 8e6);
            d["ChanSpan"] = new FrequencyParameterArray("ChanSpan", Devices, 5e6, 100, 2e9);
            d["ChanSweepTime"] = new TimeParameterArray("ChanSweepTime", Devices, 0.01, 1e-6, 2000);
            d["ChanVideoBW"] = new FrequencyParameterArray("ChanVideoBW", Devices, 300e3, 1, 50e6);
            d["ChanVbwRbwRatio"] = new DoubleParameterArray("ChanVbwRbwRatio", Devices, 10, 1e-5, 3e6);
            d["Sweep Type"] = new EnumParameterArray("Sweep Type", Devices, typeof(SemSweepType), SemSweepType.Swept);
            foreach (string auto in new[] { "ChanSweepTimeAuto", "ChanResBWAuto", "ChanVideoBWAuto", "ChanVbwRbwRatioAuto", "ChanSweepTypeAuto" })
                d[auto] = new BooleanParameterArray(auto, Devices, true);
            AddOffsetTable(d, "");
            GpsaParameters.Enum(d, "OffsetSelection", SemOffset.A);
            GpsaParameters.Enum(d, "LimitState", LimitState.STD);
            // The detectors of the carrier and of the offsets, each with its auto state.
            GpsaParameters.Enum(d, "ChannelDetector", Agilent.SA.MAC.PhysicsEnums.DetectorMode.NormalSubSweep);
            GpsaParameters.Bool(d, "ChannelDetectorState", true);
            GpsaParameters.Enum(d, "OffsetDetector", Agilent.SA.MAC.PhysicsEnums.DetectorMode.PosPeak);
            GpsaParameters.Bool(d, "OffsetDetectorState", true);
            // What the offset frequencies are measured from, by the index of the radio device.
            d["OffsetFreqDefineArray"] = new EnumParameterArray("OffsetFreqDefineArray", 3, typeof(OffsetFreqDefineType), OffsetFreqDefineType.Center);
            // The radio device chooses the offset table measured.
            ((IParameter)d["Radio Device"]).AfterValueChanged += (s, e) =>
                ((IIntParameter)d["RadioDeviceIndex"]).Value = (Agilent.SA.Types.RadioDevice)((IEnumParameter)s).Value == Agilent.SA.Types.RadioDevice.MS ? 1 : 0;
            GpsaParameters.Bool(d, "ChanPwrRefAuto", true);
            GpsaParameters.Amp(d, "PowerReference", 0, -1000, 1000);
            GpsaParameters.Amp(d, "PSDReference", 0, -1000, 1000);
            GpsaParameters.Amp(d, "PeakReference", 0, -1000, 1000);
            int n = 2 * Offsets + 2;
            foreach (string r in new[] { "OffsetMinMarginLevel", "OffsetMinMargin", "OffsetMinMarginLevelRatio", "OffsetIntegRatio", "OffsetIntegLevel", "OffsetPSD", "OffsetPSDRatio" })
                d[r] = new DoubleParameterArray(r, n, double.NaN, double.MinValue, double.MaxValue);
            d["OffsetMinMarginFrequency"] = new FrequencyParameterArray("OffsetMinMarginFrequency", n, 0, -1e12, 1e12);
            d["PassFailStatus"] = new BooleanParameterArray("PassFailStatus", n, true);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", 12, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", 12, 1, 1, 12);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, 12);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            d["ZeroSpanTrace"] = new SAListParameter<float>("ZeroSpanTrace");
            d["ZeroSpanSyncTrace"] = new SAListParameter<float>("ZeroSpanSyncTrace");
            MarkerDataHandler = new MarkerDataHandlerSpectrum(12, d, TraceValues,
                () => ResultTraceHolder.StartFrequency, () => ResultTraceHolder.StartFrequency + ResultTraceHolder.Span);
            // Each marker's level (MarkerYValue, which the readout shows) follows its position and each sweep.
            for (int i = 0; i < 12; i++) {
                ((IDoubleParameterArray)d["MarkerXValue"])[i].AfterValueChanged += (s, e) => MarkerLevels();
                ((IBooleanParameterArray)d["MarkerState"])[i].AfterValueChanged += (s, e) => MarkerLevels();
            }
            Engine.Signal = Carrier;
            Start();
            // An edit in the offset table sweeps again.
            foreach (string name in new System.Collections.Generic.List<string>(((DataDictionary)d).Names)) {
                IParameterArray table = d[name] as IParameterArray;
                if (!name.StartsWith("Offset", StringComparison.Ordinal) || table == null || IsResult(name)) continue;
                foreach (IParameter element in table)
                    element.AfterValueChanged += (s, e) => Compute();
            }
        }

        /// <summary>The offset table of each device (A..E) under the prefix: "" for the offsets, "Inner" for those
        /// between the sub-blocks of a non-contiguous carrier setup.</summary>
        protected static void AddOffsetTable(IDataDictionary d, string prefix) {
            double[] start = { 2.515e6, 2.715e6, 3.515e6, 4e6, 8e6 }, stop = { 2.715e6, 3.515e6, 4e6, 8e6, 12.5e6 };
            foreach (string dev in new[] { "BTS", "MS" }) {
                FrequencyParameterArray s = new FrequencyParameterArray("OffsetStartFrequency" + dev, Offsets, 0, 0, 1e9);
                FrequencyParameterArray e = new FrequencyParameterArray("OffsetStopFrequency" + dev, Offsets, 0, 0, 1e9);
                for (int i = 0; i < Offsets; i++) { s[i].Value = start[i]; e[i].Value = stop[i]; }
                d[prefix + s.Name] = s;
                d[prefix + e.Name] = e;
                d[prefix + "OffsetState" + dev] = new BooleanParameterArray("OffsetState" + dev, Offsets, true);
                // Each offset's acquisition: RBW, measurement BW (in RBWs), VBW, sweep; and its stop limits.
                d[prefix + "OffsetResolutionBW" + dev] = new FrequencyParameterArray("OffsetResolutionBW" + dev, Offsets, 30e3, 1, 8e6);
                d[prefix + "OffsetMeasBW" + dev] = new IntParameterArray("OffsetMeasBW" + dev, Offsets, 1, 1, 1000);
                // The integration BW an offset is measured in: its measurement BW times its RBW.
                d[prefix + "OffsetIntegBW" + dev] = new FrequencyParameterArray("OffsetIntegBW" + dev, Offsets, 30e3, 1, 1e9);
                d[prefix + "OffsetVideoBW" + dev] = new FrequencyParameterArray("OffsetVideoBW" + dev, Offsets, 300e3, 1, 50e6);
                d[prefix + "OffsetVbwRbwRatio" + dev] = new DoubleParameterArray("OffsetVbwRbwRatio" + dev, Offsets, 10, 1e-5, 3e6);
                d[prefix + "OffsetSweepTime" + dev] = new TimeParameterArray("OffsetSweepTime" + dev, Offsets, 0.01, 1e-6, 2000);
                d[prefix + "OffsetSweepType" + dev] = new EnumParameterArray("OffsetSweepType" + dev, Offsets, typeof(SemSweepType), SemSweepType.Swept);
                d[prefix + "OffsetSide" + dev] = new EnumParameterArray("OffsetSide" + dev, Offsets, typeof(OffsetSide), OffsetSide.Both);
                foreach (string auto in new[] { "OffsetResolutionBWAuto", "OffsetVideoBWAuto", "OffsetVbwRbwRatioAuto", "OffsetSweepTimeAuto", "OffsetSweepTypeAuto", "OffsetLimitAbsStopAuto", "OffsetLimitRelStopAuto" })
                    d[prefix + auto + dev] = new BooleanParameterArray(auto + dev, Offsets, true);
                foreach (string lim in new[] { "OffsetLimitAbsStart", "OffsetLimitAbsStop" })
                    d[prefix + lim + dev] = new AmplitudeParameterArray(lim + dev, Offsets, -14, -200, 100);
                foreach (string lim in new[] { "OffsetLimitRelStart", "OffsetLimitRelStop" })
                    d[prefix + lim + dev] = new RelativeAmplitudeParameterArray(lim + dev, Offsets, -30, -200, 100);
                d[prefix + "OffsetLimitFailMask" + dev] = new EnumParameterArray("OffsetLimitFailMask" + dev, Offsets, typeof(FailMask), FailMask.Relative);
            }
        }

        /// <summary>The prefix of the offset table measured ("" here).</summary>
        protected virtual string TablePrefix { get { return ""; } }

        public MeasMode MeasurementMode { get; set; }
        public int NUM_OF_OFFSETS { get { return Offsets; } }
        public int NumOfOffset { get { return Offsets; } }
        public MarkerDataHandlerBase MarkerDataHandler { get; private set; }
        public ZeroSpanTraceHolder ZeroSpanTrace { get { return ZeroSpanTraceHolder; } }
        public MeasConfig MeasConfig { get; } = new MeasConfig();

        private double[] TraceValues(int trace) {
            SAListParameterArray<float> traces = (SAListParameterArray<float>)DataDictionary[ResultTraceArray];
            float[] v = traces[Math.Max(0, Math.Min(3, trace - 1))].Value ?? new float[0];
            double[] r = new double[v.Length];
            for (int i = 0; i < v.Length; i++) r[i] = v[i];
            return r;
        }

        private void MarkerLevels() {
            for (int i = 0; MarkerDataHandler != null && i < 12; i++) {
                double y = MarkerDataHandler.GetMarkerAbsYPosition(i);
                if (MarkerDataHandler.MarkerStateDataArray[i].Value && !double.IsNaN(y)) MarkerDataHandler.MarkerYDataArray[i].Value = y;
            }
        }

        /// <summary>None: the SEM screens' markers are held by their own marker data handler.</summary>
        protected override Agilent.SA.Measurements.ChannelPower.ChpMarkerDataHandler CreateMarkerHandler() {
            return null;
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name.StartsWith("OffsetMin", StringComparison.Ordinal) || name.StartsWith("OffsetInteg", StringComparison.Ordinal) && !name.StartsWith("OffsetIntegBW", StringComparison.Ordinal)
                || name.StartsWith("OffsetPSD", StringComparison.Ordinal) || name.EndsWith("Reference", StringComparison.Ordinal) || name == "PassFailTotal" || name == "PartialUpdateNeeded"
                // A marker setting reads the trace that is there and sweeps nothing again.
                || name.StartsWith("Marker", StringComparison.Ordinal) || name == "SelectedMarker" || name == "ReferenceTo";
        }

        /// <summary>The carrier references, each offset side's results against its limits, and the limit trace.</summary>
        protected override void ComputeResults(double[] dbm, double start, double span) {
            MarkerLevels();
            IDataDictionary d = DataDictionary;
            string dev = ((IIntParameter)d["RadioDeviceIndex"]).Value == 0 ? "BTS" : "MS";
            string table = TablePrefix;
            int device = dev == "BTS" ? 0 : 1;
            double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            double chanBw = ((IDoubleParameterArray)d["ChanIntegBW"])[device].Value;
            double total = BandPower(dbm, start, span, center - chanBw / 2, center + chanBw / 2);
            double psd = total - 10 * Math.Log10(chanBw);
            double peak = Peak(dbm, start, span, center - chanBw / 2, center + chanBw / 2, out double _);
            ((IAmplitudeParameter)d["PowerReference"]).Value = total;
            ((IAmplitudeParameter)d["PSDReference"]).Value = psd;
            ((IAmplitudeParameter)d["PeakReference"]).Value = peak;
            RefType refType = (RefType)((IEnumParameter)d["MeasType"]).Value;
            double reference = refType == RefType.MS ? psd : refType == RefType.SPECTRUMPEAK ? peak : total;

            IFrequencyParameterArray starts = (IFrequencyParameterArray)d[table + "OffsetStartFrequency" + dev];
            IFrequencyParameterArray stops = (IFrequencyParameterArray)d[table + "OffsetStopFrequency" + dev];
            IFrequencyParameterArray rbw = (IFrequencyParameterArray)d[table + "OffsetResolutionBW" + dev];
            IIntParameterArray measBw = (IIntParameterArray)d[table + "OffsetMeasBW" + dev];
            IEnumParameterArray sides = (IEnumParameterArray)d[table + "OffsetSide" + dev];
            IFrequencyParameterArray integ = (IFrequencyParameterArray)d[table + "OffsetIntegBW" + dev];
            IBooleanParameterArray state = (IBooleanParameterArray)d[table + "OffsetState" + dev];
            IDoubleParameterArray abs = (IDoubleParameterArray)d[table + "OffsetLimitAbsStart" + dev];
            IDoubleParameterArray rel = (IDoubleParameterArray)d[table + "OffsetLimitRelStart" + dev];
            IEnumParameterArray mask = (IEnumParameterArray)d[table + "OffsetLimitFailMask" + dev];
            IDoubleParameterArray level = (IDoubleParameterArray)d["OffsetMinMarginLevel"], margin = (IDoubleParameterArray)d["OffsetMinMargin"];
            IDoubleParameterArray levelRatio = (IDoubleParameterArray)d["OffsetMinMarginLevelRatio"], integLevel = (IDoubleParameterArray)d["OffsetIntegLevel"];
            IDoubleParameterArray integRatio = (IDoubleParameterArray)d["OffsetIntegRatio"], psdLevel = (IDoubleParameterArray)d["OffsetPSD"], psdRatio = (IDoubleParameterArray)d["OffsetPSDRatio"];
            IFrequencyParameterArray marginFreq = (IFrequencyParameterArray)d["OffsetMinMarginFrequency"];
            IBooleanParameterArray pass = (IBooleanParameterArray)d["PassFailStatus"];
            bool allPass = true;
            float[] limit = new float[dbm.Length];
            for (int p = 0; p < limit.Length; p++) limit[p] = float.NaN;
            for (int i = 0; i < Offsets; i++) {
                integ[i].Value = measBw[i].Value * rbw[i].Value;
                // The stub holds each offset to one flat limit built from its start values alone,
                // and the OffsetLimitAbsStop and OffsetLimitRelStop arrays are not read. The
                // instrument's SEM instead draws each offset's limit from its start value to its
                // stop value across the offset.
                double limitLevel = LimitOf((FailMask)mask[i].Value, abs[i].Value, rel[i].Value + reference);
                for (int side = 0; side < 2; side++) {
                    int k = 2 * i + 2 + side;
                    double lo = side == 0 ? center - stops[i].Value : center + starts[i].Value;
                    double hi = side == 0 ? center - starts[i].Value : center + stops[i].Value;
                    OffsetSide measured = (OffsetSide)sides[i].Value;
                    if (!state[i].Value || hi <= lo || measured == (side == 0 ? OffsetSide.Pos : OffsetSide.Neg)) {
                        level[k].Value = margin[k].Value = levelRatio[k].Value = integLevel[k].Value = integRatio[k].Value = psdLevel[k].Value = psdRatio[k].Value = double.NaN;
                        pass[k].Value = true;
                        continue;
                    }
                    double atFreq;
                    double pk = Peak(dbm, start, span, lo, hi, out atFreq) + 10 * Math.Log10(Math.Max(1, integ[i].Value) / Math.Max(1, ((IFrequencyParameter)d["Resolution Band Width"]).Value));
                    double power = BandPower(dbm, start, span, lo, hi);
                    level[k].Value = pk;
                    levelRatio[k].Value = pk - reference;
                    margin[k].Value = pk - limitLevel;
                    marginFreq[k].Value = atFreq - center;
                    integLevel[k].Value = power;
                    integRatio[k].Value = power - reference;
                    psdLevel[k].Value = power - 10 * Math.Log10(hi - lo);
                    psdRatio[k].Value = psdLevel[k].Value - psd;
                    pass[k].Value = margin[k].Value <= 0;
                    allPass &= pass[k].Value;
                    double step = span / Math.Max(1, dbm.Length - 1);
                    for (int p = 0; p < limit.Length; p++) {
                        double f = start + step * p;
                        if (f >= lo && f <= hi) limit[p] = (float)limitLevel;
                    }
                }
            }
            ((IBooleanParameter)d["PassFailTotal"]).Value = allPass;
            SAListParameterArray<float> traces = (SAListParameterArray<float>)d[ResultTraceArray];
            traces[1].Value = limit;
            traces[2].Value = limit;
            traces[3].Value = limit;
        }

        /// <summary>The limit an offset is held to: its absolute, its relative, or the looser or stricter of both.</summary>
        private static double LimitOf(FailMask mask, double absolute, double relative) {
            switch (mask) {
                case FailMask.Absolute: return absolute;
                case FailMask.Relative: return relative;
                case FailMask.And: return Math.Max(absolute, relative);
                default: return Math.Min(absolute, relative);
            }
        }

        private static double Peak(double[] dbm, double start, double span, double lo, double hi, out double at) {
            double best = double.NegativeInfinity, step = span / Math.Max(1, dbm.Length - 1);
            at = (lo + hi) / 2;
            for (int p = 0; p < dbm.Length; p++) {
                double f = start + step * p;
                if (f < lo || f > hi || dbm[p] <= best) continue;
                best = dbm[p];
                at = f;
            }
            return double.IsNegativeInfinity(best) ? double.NaN : best;
        }
    }
}
