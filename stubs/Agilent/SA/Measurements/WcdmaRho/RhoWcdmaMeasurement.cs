// Stand-in for the host's W-CDMA rho measurement: the front end settings and markers of the demodulation
// measurements, its own settings (every name the W-CDMA rho views read), and results computed from them:
// a downlink (or uplink) signal of a few active channels over the slots of the capture interval, whose
// chips carry noise that grows with the filter alpha's distance from 0.22 and without the IF gain, and
// an I/Q offset; the error vectors of the slot at the measurement offset, the code domain power of its
// codes, the per-slot results, the scalar metrics and their pass/fail against the limits.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WcdmaEnums;
using static Agilent.SA.Measurements.GpsaParameters;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.WcdmaRho {
    public class RhoWcdmaMeasurement : CdmaDemodMeasurement, Agilent.SA.Measurements.QpskEvm.IEvmMeasurement {
        private volatile bool _updated;

        private const int ChipsPerSlot = 2560;
        private const double ChipRate = 3.84e6;

        private static readonly string[] ResultLists = {
            "EVM Vector", "Mag Error Vector", "Phase Error Vector", "I Polar Vector", "Q Polar Vector", "I Full Polar Vector", "Q Full Polar Vector",
            "CDP Vector of Single Slot", "Symbol Width of Single Slot", "Active State of Single Slot", "OVSF Results Vector", "Active RCDE Channel List Trace Vector",
            "Peak CDE All Info Trace Vector", "Active Slot Flag Vector", "First PCG Index Vector per Slot", "RMS EVM Vector per Slot", "RMS Magnitude Error per Slot",
            "RMS Phase Error per slot", "Frequency Error per Slot", "Slot Peak CDE Value", "Slot Peak CDE Code Level", "Slot Peak CDE Code Index", "Slot Peak CDE I/Q Part",
            "Slot CPICH Power Vector", "Slot Average Total Power Vector", "Pass/Fail List Average", "Pass/Fail List MeasOffset", "Pass/Fail List Peak", "SingleSlotSymbolRate" };

        /// <summary>The active channels of the modelled signal: symbol rate (symbols a second), code number, power (dB to the total).</summary>
        private static readonly double[][] DownlinkChannels = { new[] { 15e3, 0, -10 }, new[] { 15e3, 1, -12 }, new[] { 30e3, 1, -13 }, new[] { 120e3, 6, -10 }, new[] { 240e3, 4, -3.5 } };
        private static readonly double[][] UplinkChannels = { new[] { 15e3, 0, -5.5 }, new[] { 960e3, 1, -1.5 } };

        public RhoWcdmaMeasurement() : base("RhoWcdma") {
            IDataDictionary d = DataDictionary;
            Put(d, new EnumParameter<Agilent.SA.Types.RadioDevice>("Radio Device", Agilent.SA.Types.RadioDevice.BTS));
            Freq(d, "Chip Rate", ChipRate, 1e6, 10e6);
            Double(d, "Frame Capture Interval", 1.0, 0.067, 2);
            Int(d, "Meas Offset", 0, 0, 29);
            Int(d, "First Slot Number", 0, 0, 14);
            Int(d, "Capture Buffer Offset", 0, 0, 38400);
            Double(d, "Alpha", 0.22, 0.05, 1);
            Int(d, "ChipOffset", 0, 0, 38400);
            Int(d, "IqChips", 256, 1, 20000);
            Double(d, "X Delta", 1, 0.25, 1);
            Add("B", "45DegRot", "FullVector", "Interpolation", "IFGain", "DTX/Burst Detect", "EVM Min by IQ Imbalance", "EVM Result I/Q Offset Limit",
                "Hsdpa Enable", "Hspa Plus Enable", "IQ Imbalance Freq Comp", "Multi Channel Estimator", "Sync Start Slot State", "Code Domain Expand",
                "Pass/Fail", "IsAnyMarkerOn", "m_isPausing");
            Bool(d, "IFGainAuto", true);
            Bool(d, "RRC Filter", true);
            Bool(d, "Active Set Threshold Auto", true);
            Bool(d, "Primary Scramble Code Auto", true);
            Bool(d, "Preamble Signature Auto", true);
            Rel(d, "Active Set Threshold", -20, -100, 0);
            Rel(d, "CPICH Reference Power", -10, -60, 0);
            Rel(d, "CPICH Tolerance", 1, 0, 10);
            Int(d, "Primary Scramble Code", 0, 0, 511);
            Int(d, "Scramble Code", 0, 0, 8191);
            Int(d, "Scramble Code Offset", 0, 0, 8191);
            Str(d, "Scramble Code Hex", "0");
            Int(d, "Preamble Signature", 0, 0, 15);
            Int(d, "S-CCPCH Sync Code Number", 0, 0, 255);
            Int(d, "S-CCPCH Sync Symbol Rate", 15000, 7500, 960000);
            Int(d, "Synchronization Code Number", 0, 0, 255);
            // The paging and MBMS indicator channels' codes (of 256); the MICH is searched only while its state is on.
            Int(d, "PICH Code Number", 16, 0, 255);
            Int(d, "MICH Code Number", 0, 0, 255);
            Bool(d, "MICH Code Number State", false);
            Int(d, "Synchronization Symbol Rate", 15000, 7500, 960000);
            Int(d, "Sync Start Slot", 0, 0, 14);
            Int(d, "Code Span Start Code Number", 0, 0, 511);
            Int(d, "Code Span Stop Code Number", 511, 0, 511);
            Double(d, "RMS EVM Limit", 17.5, 0, 100);
            Double(d, "Peak EVM Limit", 50, 0, 100);
            Double(d, "Rho (Composite) Limit", 0.944, 0, 1);
            Put(d, new RelativeAmplitudeParameter("Peak CDE Limit", -33, -100, 0));
            Put(d, new FrequencyParameter("Frequency Error Limit", 50, 0, 1e6));
            Choice("Sync Type for BTS", DemodSyncTypeBs.DpchCpich);
            Choice("Sync Type for MS", DemodSyncTypeMs.Dpcch);
            Choice("Symbol Boundary BTS", Agilent.SA.Measurements.TestModel.TestModelWcdmaBsType.Auto);
            Choice("Symbol Boundary MS", Agilent.SA.Measurements.TestModel.TestModelWcdmaMsType.None);
            Choice("Slot Format", SlotFormatType.Auto);
            Choice("Scramble Code Type", AlternativeScrambleCodeType.STD);
            Choice("Transient Period Exclude", TransientType.INCLUDE);
            Choice("Spectrum Inversion", SpectrumType.INV_SPECTRUM_OFF);
            Choice("MEqualizer Mode", MEqualizerModeType.Off);
            Choice("Time Offset Unit", TimeOffsetUnit.Chip);
            Choice("Timing Estimation", Agilent.SA.Measurements.WcdmaEnums.TimingEstimationType.ByChannel);
            Choice("Frequency Error Tolerance Range", Agilent.SA.Measurements.WcdmaEnums.FrequencyToleranceRangeType.Normal);
            Choice("ViewSwitch", ViewSelect.Polar);
            Choice("VecAndConstln", VecConstlnEnum.LineAndDots);
            Choices("MarkerTraceEnum", MarkerTrace.RawPolarScatter);
            d["MarkerInChip"] = new DoubleParameterArray("MarkerInChip", MarkerCount, 0, 0, 1e6);
            d["MarkerAbsXPosition"] = new DoubleParameterArray("MarkerAbsXPosition", MarkerCount, 0, 0, 1e6);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, 1e6);
            d["ContinuousPeakSearch"] = new BooleanParameterArray("ContinuousPeakSearch", MarkerCount, false);
            FakeTraces("MarkerTraceEnum", "FakeMarkerTrace");
            // Each marker trace's values at its number (the polar trace's I and Q interleaved).
            d["TraceArray"] = Lists("TraceArray", 15);
            foreach (string g in new[] { "Evm", "Mag", "Phase" }) {
                Double(d, "XScaleDiv" + g, 256, 1, 38400);
                Double(d, "XScaleRef" + g, 0, -38400, 38400);
                Choice("XScaleRefPos" + g, XRefPosition.Left);
                Bool(d, "XScaleAuto" + g, true);
                Double(d, "YScaleDiv" + g, g == "Phase" ? 5 : 2, 0.01, 100);
                Double(d, "YScaleRef" + g, 0, -1000, 1000);
                Choice("YScaleRefPos" + g, YRefPosition.Center);
                Bool(d, "YScaleAuto" + g, true);
            }
            foreach (string g in new[] { "CDE/EVM", "CDE/FreqError", "CDE" }) {
                Bool(d, "Y Scale Auto " + g, true);
                Choice("Y Scale RefPos " + g, YRefPosition.Bottom); // the member the Y Scale panel labels Top
            }
            Double(d, "Y Scale Div CDE/EVM", 2, 0.01, 100);
            Double(d, "Y Scale Div CDE/FreqError", 20, 0.01, 1000);
            Double(d, "Y Scale/Div CDE", 10, 0.1, 20);
            Double(d, "Y Scale Div CDP", 10, 0.1, 20);
            Double(d, "Y Scale Ref CDE/EVM", 20, -1000, 1000);
            Double(d, "Y Scale Ref CDE/FreqError", 100, -1000, 1000);
            Double(d, "Y Scale Ref CDE/CDE", 0, -200, 100);
            Double(d, "Y Scale Ref CDP", 0, -200, 100);
            foreach (string n in ResultLists)
                d[n] = new SAListParameter<double>(n);
            // Scalar results.
            Add("D", "Detected Primary Scrmable Code", "Frequency Error Meas Offset", "I/Q Offset Meas Offset", "IQ Quad Error Avg", "IQ Quad Error Max",
                "Mag Error Avg", "Mag Error Max", "Mag Error Meas Offset", "Peak CDE Meas Offset", "Peak EVM Avg", "Peak EVM Meas Offset", "Peak EVM PeakHold Max",
                "PeakActive CDE Meas Offset", "Phase Error Avg", "Phase Error Max", "Phase Error Meas Offset", "RHO Meas Offset", "RMS EVM Avg", "RMS EVM Max",
                "RMS EVM Meas Offset", "Rho Result Avg", "Rho Result Max", "Time Offset Meas Offset", "Time Offset Result Max", "Time Offset Result");
            Add("I", "Number of Active Channels Meas Offset", "Peak Active CDE Code Index", "Peak Active CDE Code Level", "Peak CDE Code Index Meas Offset",
                "Peak CDE Code Level Meas Offset", "Peak CDE Code Level", "Peak Cde Channel Number", "PeakActive CDE Code Index Meas Offset",
                "PeakActive CDE Code Level Meas Offset", "Wcdma Preamble Signature Result");
            Add("S", "Peak Active CDE I/Q Type", "Peak CDE Code I/Q Type", "Peak CDE I/Q Part Meas Offset");
            Add("R", "CPICH Power over a Slot Max", "CPICH Power over a Slot", "I/Q Offset Max", "I/Q Offset", "IQ Gain Imbalance Avg", "IQ Gain Imbalance Max",
                "Peak Active CDE Averaged", "Peak Active CDE Max", "Peak Cde Result Avg", "Peak Cde Result Max");
            Add("A", "Total Power Meas Offset", "Total Power over a Slot Max", "Total Power over a Slot", "Unnormalized PSCH", "Unnormalized SSCH");
            // The relative code domain error of the active channels (of their 64QAM ones on average) and the channel with its peak.
            Add("R", "Avg 64QAM RCDE Avg", "Avg 64QAM RCDE Max", "Peak RCDE Avg", "Peak RCDE Max");
            Add("D", "Peak RCDE Max Symbol Rate", "Peak RCDE Max Code Index", "Peak RCDE Max IQ Part");
            Freq(d, "Frequency Error Avg", 0, -1e6, 1e6);
            Freq(d, "Frequency Error Max", 0, -1e6, 1e6);
            RememberPresets();
            Measure();
            foreach (string key in new[] { "Frame Capture Interval", "Meas Offset", "Alpha", "IFGain", "Radio Device", "ChipOffset", "EVM Result I/Q Offset Limit",
                                            "Active Set Threshold", "RMS EVM Limit", "Peak EVM Limit", "Rho (Composite) Limit", "Peak CDE Limit", "Frequency Error Limit", "Ref Value" })
                if (d.Contains(key))
                    ((IDataObject)d[key]).AfterValueChanged += (o, e) => Measure();
            _placeMarker = FollowMarkerPoints("MarkerXValue", "MarkerXPosition", "MarkerAbsXPosition", "MarkerYValue",
                m => (MarkerTrace)((IParameterArray)d["MarkerTraceEnum"])[m].Value == MarkerTrace.RawPolarScatter ? null : MarkerTraceValues(m + 1));
            FollowAnyMarkerOn();
            RedrawOnMarkerChange(() => _updated = true, "MarkerState", "MarkerTypeEnum", "MarkerTraceEnum", "MarkerXValue", "MarkerInChip");
            PlainMarkerValues("MarkerYValue");
        }

        /// <summary>Places a marker (0-based) at its point anew: its value and position, a delta marker's less its reference's.</summary>
        private readonly Action<int> _placeMarker;

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the slots measured anew (the presets hold no results).</summary>
        public override void Preset() {
            base.Preset();
            Measure();
        }

        private static void Set(IDataDictionary d, string name, double[] values) {
            ((SAListParameter<double>)d[name]).Value = new SAListValue<double>(values);
        }

        private static void Write(IDataDictionary d, string name, object value) {
            ((IParameter)d[name]).Value = value;
        }

        private bool IsBase { get { return ((IEnumParameter<Agilent.SA.Types.RadioDevice>)DataDictionary["Radio Device"]).Value == Agilent.SA.Types.RadioDevice.BTS; } }

        /// <summary>Measures the slots of the capture interval and the slot at the measurement offset.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            bool isBase = IsBase;
            int slots = RhoCommonSlots(((IDoubleParameter)d["Frame Capture Interval"]).Value);
            int offset = Math.Min(((IIntParameter)d["Meas Offset"]).Value, slots - 1);
            double noise = 0.02 + Math.Abs(((IDoubleParameter)d["Alpha"]).Value - 0.22) * 0.2 + (((IBooleanParameter)d["IFGain"]).Value ? 0 : 0.01);
            bool excludeOffset = ((IBooleanParameter)d["EVM Result I/Q Offset Limit"]).Value;
            const double iqOffset = 0.003;
            double refLevel = d.Contains("Ref Value") ? Convert.ToDouble(((IParameter)d["Ref Value"]).Value) : 0;
            double totalPower = refLevel - 10;
            var random = new Random(((IIntParameter)d["ChipOffset"]).Value + 17 * slots);

            double[] slotEvm = new double[slots], slotMag = new double[slots], slotPhase = new double[slots], slotFreq = new double[slots], slotCde = new double[slots];
            double[] slotFlag = new double[slots], slotIndex = new double[slots], slotLevel = new double[slots], slotCode = new double[slots], slotIq = new double[slots];
            double[] slotCpich = new double[slots], slotPower = new double[slots];
            double[] evm = null, mag = null, phase = null, iTrace = null, qTrace = null;
            for (int slot = 0; slot < slots; slot++) {
                double[] e = new double[ChipsPerSlot], m = new double[ChipsPerSlot], p = new double[ChipsPerSlot], ci = new double[ChipsPerSlot], cq = new double[ChipsPerSlot];
                double s = Math.Sqrt(0.5);
                for (int k = 0; k < ChipsPerSlot; k++) {
                    double ri = random.Next(2) == 0 ? s : -s, rq = random.Next(2) == 0 ? s : -s;
                    double i = ri + noise * (random.NextDouble() * 2 - 1) + (excludeOffset ? 0 : iqOffset);
                    double q = rq + noise * (random.NextDouble() * 2 - 1) + (excludeOffset ? 0 : iqOffset);
                    e[k] = 100 * Math.Sqrt((i - ri) * (i - ri) + (q - rq) * (q - rq));
                    m[k] = 100 * (Math.Sqrt(i * i + q * q) - 1);
                    p[k] = (Math.Atan2(q, i) - Math.Atan2(rq, ri)) * 180 / Math.PI;
                    ci[k] = i; cq[k] = q;
                }
                slotEvm[slot] = Rms(e); slotMag[slot] = Rms(m); slotPhase[slot] = Rms(p);
                slotFreq[slot] = (random.NextDouble() * 2 - 1) * noise * 100;
                slotCde[slot] = 20 * Math.Log10(noise / 16) + random.NextDouble();
                slotFlag[slot] = 1; slotIndex[slot] = slot;
                slotLevel[slot] = 9; slotCode[slot] = random.Next(512); slotIq[slot] = isBase ? 0 : random.Next(2);
                slotCpich[slot] = -10 + (random.NextDouble() - 0.5) * noise;
                slotPower[slot] = totalPower + (random.NextDouble() - 0.5) * noise;
                if (slot == offset) { evm = e; mag = m; phase = p; iTrace = ci; qTrace = cq; }
            }

            // Code domain of the slot at the offset: each active channel spreads over 2^(9 - level) base codes.
            double[][] channels = isBase ? DownlinkChannels : UplinkChannels;
            int baseCodes = isBase ? 512 : 512;
            double floor = 20 * Math.Log10(noise / 8);
            double threshold = ((IRelativeAmplitudeParameter)d["Active Set Threshold"]).Value;
            double[] cdp = new double[baseCodes], width = new double[baseCodes], active = new double[baseCodes];
            for (int k = 0; k < baseCodes; k++) { cdp[k] = floor + random.NextDouble() * 3; width[k] = 512; }
            var ovsf = new System.Collections.Generic.List<double>();
            foreach (double[] ch in channels) {
                int sf = (int)Math.Round(ChipRate / ch[0]);
                int span = 512 / sf, first = (int)ch[1] * span;
                for (int k = first; k < first + span && k < baseCodes; k++) { cdp[k] = ch[2]; width[k] = sf; active[k] = ch[2] >= threshold ? 1 : 0; }
                ovsf.AddRange(new[] { ch[0], ch[1], isBase ? 0 : (ch[1] % 2 == 0 ? 1 : 0), ch[2], slotCde[offset] });
            }

            double rmsEvm = slotEvm[offset], peakEvm = evm.Max(), rho = 1 / (1 + rmsEvm * rmsEvm / 1e4);
            double freqError = slotFreq[offset], peakCde = slotCde[offset];
            double offsetDb = excludeOffset ? -80 : 20 * Math.Log10(iqOffset * Math.Sqrt(2));
            double failEvm = rmsEvm > ((IDoubleParameter)d["RMS EVM Limit"]).Value ? 1 : 0;
            double failPeak = peakEvm > ((IDoubleParameter)d["Peak EVM Limit"]).Value ? 1 : 0;
            double failRho = rho < ((IDoubleParameter)d["Rho (Composite) Limit"]).Value ? 1 : 0;
            double failCde = peakCde > ((IRelativeAmplitudeParameter)d["Peak CDE Limit"]).Value ? 1 : 0;
            double failFreq = Math.Abs(freqError) > ((IFrequencyParameter)d["Frequency Error Limit"]).Value ? 1 : 0;
            double[] passFail = { failRho, failEvm, failPeak, failCde, 0, 0, 0 };

            lock (SyncRoot) {
                Set(d, "EVM Vector", evm); Set(d, "Mag Error Vector", mag); Set(d, "Phase Error Vector", phase);
                Set(d, "I Polar Vector", iTrace); Set(d, "Q Polar Vector", qTrace); Set(d, "I Full Polar Vector", iTrace); Set(d, "Q Full Polar Vector", qTrace);
                Set(d, "CDP Vector of Single Slot", cdp); Set(d, "Symbol Width of Single Slot", width); Set(d, "Active State of Single Slot", active);
                Set(d, "OVSF Results Vector", ovsf.ToArray()); Set(d, "Active RCDE Channel List Trace Vector", ovsf.ToArray());
                Set(d, "SingleSlotSymbolRate", width.Select(w => ChipRate / w).ToArray());
                Set(d, "Active Slot Flag Vector", slotFlag); Set(d, "First PCG Index Vector per Slot", slotIndex);
                Set(d, "RMS EVM Vector per Slot", slotEvm); Set(d, "RMS Magnitude Error per Slot", slotMag); Set(d, "RMS Phase Error per slot", slotPhase);
                Set(d, "Frequency Error per Slot", slotFreq); Set(d, "Slot Peak CDE Value", slotCde); Set(d, "Slot Peak CDE Code Level", slotLevel);
                Set(d, "Slot Peak CDE Code Index", slotCode); Set(d, "Slot Peak CDE I/Q Part", slotIq);
                Set(d, "Slot CPICH Power Vector", slotCpich); Set(d, "Slot Average Total Power Vector", slotPower);
                Set(d, "Peak CDE All Info Trace Vector", new[] { peakCde, 9, slotCode[offset], slotIq[offset] });
                Set(d, "Pass/Fail List Average", passFail); Set(d, "Pass/Fail List Peak", passFail);
                Set(d, "Pass/Fail List MeasOffset", new[] { failEvm, failPeak, failRho, failCde, failFreq, 0, 0 });
                Write(d, "RMS EVM Meas Offset", rmsEvm); Write(d, "RMS EVM Avg", slotEvm.Average()); Write(d, "RMS EVM Max", slotEvm.Max());
                Write(d, "Peak EVM Meas Offset", peakEvm); Write(d, "Peak EVM Avg", peakEvm); Write(d, "Peak EVM PeakHold Max", peakEvm);
                Write(d, "Mag Error Meas Offset", slotMag[offset]); Write(d, "Mag Error Avg", slotMag.Average()); Write(d, "Mag Error Max", slotMag.Max());
                Write(d, "Phase Error Meas Offset", slotPhase[offset]); Write(d, "Phase Error Avg", slotPhase.Average()); Write(d, "Phase Error Max", slotPhase.Max());
                Write(d, "RHO Meas Offset", rho); Write(d, "Rho Result Avg", rho); Write(d, "Rho Result Max", rho);
                Write(d, "Frequency Error Meas Offset", freqError); Write(d, "Frequency Error Avg", slotFreq.Average()); Write(d, "Frequency Error Max", slotFreq.Max());
                Write(d, "I/Q Offset Meas Offset", offsetDb); Write(d, "I/Q Offset", offsetDb); Write(d, "I/Q Offset Max", offsetDb);
                Write(d, "Peak CDE Meas Offset", peakCde); Write(d, "Peak Cde Result Avg", slotCde.Average()); Write(d, "Peak Cde Result Max", slotCde.Max());
                Write(d, "PeakActive CDE Meas Offset", peakCde); Write(d, "Peak Active CDE Averaged", peakCde); Write(d, "Peak Active CDE Max", peakCde);
                Write(d, "Peak CDE Code Level Meas Offset", 9); Write(d, "Peak CDE Code Level", 9); Write(d, "Peak CDE Code Index Meas Offset", (int)slotCode[offset]);
                Write(d, "Number of Active Channels Meas Offset", channels.Length);
                Write(d, "Total Power Meas Offset", slotPower[offset]); Write(d, "Total Power over a Slot", slotPower[offset]); Write(d, "Total Power over a Slot Max", slotPower.Max());
                Write(d, "CPICH Power over a Slot", slotCpich[offset]); Write(d, "CPICH Power over a Slot Max", slotCpich.Max());
                Write(d, "Pass/Fail", failEvm + failPeak + failRho + failCde + failFreq == 0);
                // Each active channel's error relative to its own power: the slot's peak CDE less the channel's power.
                double[] rcde = channels.Select(ch => slotCde[offset] - ch[2]).ToArray();
                int peakChannel = Array.IndexOf(rcde, rcde.Max());
                Write(d, "Peak RCDE Avg", rcde.Average()); Write(d, "Peak RCDE Max", rcde[peakChannel]);
                Write(d, "Avg 64QAM RCDE Avg", rcde.Average()); Write(d, "Avg 64QAM RCDE Max", rcde.Max());
                Write(d, "Peak RCDE Max Symbol Rate", channels[peakChannel][0]); Write(d, "Peak RCDE Max Code Index", channels[peakChannel][1]);
                Write(d, "Peak RCDE Max IQ Part", isBase ? 0 : (channels[peakChannel][1] % 2 == 0 ? 1 : 0));
                IParameterArray traces = (IParameterArray)d["TraceArray"];
                foreach (MarkerTrace t in System.Enum.GetValues(typeof(MarkerTrace)))
                    traces[(int)t].Value = t == MarkerTrace.RawPolarScatter ? iTrace.SelectMany((v, k) => new[] { v, qTrace[k] }).ToArray() : TraceValues(t);
                for (int m = 0; _placeMarker != null && m < MarkerCount; m++) _placeMarker(m);
                _updated = true;
            }
        }

        private static int RhoCommonSlots(double frames) {
            return Math.Max(1, (int)Math.Round(frames * 15));
        }

        private static double Rms(double[] v) {
            return Math.Sqrt(v.Sum(x => x * x) / v.Length);
        }

        /// <summary>The result trace a marker (1-based) sits on: the list its marker trace names.</summary>
        protected virtual double[] MarkerTraceValues(int marker) {
            return TraceValues((MarkerTrace)((IParameterArray)DataDictionary["MarkerTraceEnum"])[marker - 1].Value);
        }

        /// <summary>A marker trace's values: the result list it names.</summary>
        private double[] TraceValues(MarkerTrace trace) {
            string name;
            switch (trace) {
                case MarkerTrace.CodeDomainPower: name = "CDP Vector of Single Slot"; break;
                case MarkerTrace.MagTimeDomain: name = "Mag Error Vector"; break;
                case MarkerTrace.PhaseTimeDomain: name = "Phase Error Vector"; break;
                case MarkerTrace.SlotEvm: name = "RMS EVM Vector per Slot"; break;
                case MarkerTrace.SlotCde: name = "Slot Peak CDE Value"; break;
                case MarkerTrace.SlotFerr: name = "Frequency Error per Slot"; break;
                default: name = "EVM Vector"; break;
            }
            return TraceOf(name);
        }

        private double[] TraceOf(string name) {
            ListValue list = ((SAListParameter<double>)DataDictionary[name]).Value;
            double[] values = new double[list == null ? 0 : list.Length];
            for (int i = 0; i < values.Length; i++) values[i] = list.GetDouble(i);
            return values;
        }

        /// <summary>Moves the marker (1-based) to the point of its trace that the search finds, and reads its value there.</summary>
        private void Search(int marker, MarkerPeakSearchType type) {
            IDataDictionary d = DataDictionary;
            if (marker < 1 || marker > MarkerCount)
                return;
            if ((MarkerTrace)((IParameterArray)d["MarkerTraceEnum"])[marker - 1].Value == MarkerTrace.RawPolarScatter) {
                // On the polar points the search runs over their magnitudes; the marker stands on the chip found (its handler reads its I and Q there).
                double[] i = TraceOf("I Polar Vector"), q = TraceOf("Q Polar Vector");
                if (i.Length == 0 || q.Length < i.Length)
                    return;
                IDoubleParameter chip = (IDoubleParameter)((IParameterArray)d["MarkerInChip"])[marker - 1];
                int found = MarkerDepInfos.MarkerPeakSearch.FindPeakIndex(i.Select((v, k) => Math.Sqrt(v * v + q[k] * q[k])).ToArray(), type, (int)Math.Round(chip.Value));
                chip.Value = found;
                return;
            }
            double[] trace = MarkerTraceValues(marker);
            if (trace.Length == 0)
                return;
            IDoubleParameter x = (IDoubleParameter)((IParameterArray)d["MarkerXValue"])[marker - 1];
            int at = MarkerDepInfos.MarkerPeakSearch.FindPeakIndex(trace, type, (int)System.Math.Round(x.Value));
            x.Value = at;
            _placeMarker(marker - 1);
        }

        public void MarkerMax(int marker) { Search(marker, MarkerPeakSearchType.Peak); }
        public void MarkerMin(int marker) { Search(marker, MarkerPeakSearchType.MinimumSearch); }
        public void MarkerNextLower(int marker) { Search(marker, MarkerPeakSearchType.NextLower); }
        public void MarkerNextHigher(int marker) { Search(marker, MarkerPeakSearchType.NextHigher); }
        public void MarkerNextLeft(int marker) { Search(marker, MarkerPeakSearchType.LeftPeak); }
        public void MarkerNextRight(int marker) { Search(marker, MarkerPeakSearchType.RightPeak); }
        public void MarkerPkToPk(int marker) { Search(marker, MarkerPeakSearchType.PeakToPeak); }

        /// <summary>True once after new results have come in; the view's redraw consumes it.</summary>
        public bool GetStatusForUpdate() {
            if (!_updated)
                return false;
            _updated = false;
            return true;
        }
    }
}
