// Stand-in for the host's CMMB EVM measurement: the DTMB one's demodulation, traces and markers, with the CMMB
// settings the presentation reads (measurement type, logical channels, time slots, FFT start, X and Y scales of
// its views) and its views, traces and scale choices as the CMMB screen names them; its results: the EVM and MER of
// the data, continual and scattered pilot points, the I/Q imbalance, the trigger delay and the MER of each time slot.
using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public class CMMBEvmMeasurement : DTMBEvmMeasurement.DTMBEvmMeasurement {
        /// <summary>Logical channels of a CMMB frame (the control channel and the service channels).</summary>
        public const int Channels = 8;

        public CMMBEvmMeasurement() : base("CMMB EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("CMMB");
            GpsaParameters.Enum(d, "DispViewType", ViewType.Polar);
            GpsaParameters.Enum(d, "XScaleType", XScaleType.Subcarrier);
            GpsaParameters.Enum(d, "YScaleType", ScaleType.Log);
            GpsaParameters.Enum(d, "XScaleTypeForCirView", XScaleTypeForCIR.Time);
            GpsaParameters.Enum(d, "EVM Meas Type", enumEVMMeasType.PLCH);
            GpsaParameters.Enum(d, "PLCHType", enumPLCHType.CLCH);
            GpsaParameters.Enum(d, "PLCHModTypeDet", enumModType.DiversityQPSK);
            GpsaParameters.Enum(d, "EVM calculation reference", EVMRefEnum.RMS);
            GpsaParameters.Enum(d, "MirrorSpectrum", SpectrumEnum.Normal);
            GpsaParameters.Enum(d, "FFTStartPos", FFTStartPosEnum.Pos4_8Samples);
            GpsaParameters.Enum(d, "XRefPositionAmpVsTime", XRefPositionAmpVsTime.Left);
            GpsaParameters.Time(d, "XRefValueAmpVsTime", 0, -1, 1);
            GpsaParameters.Time(d, "XScaleDivAmpVsTime", 5.55e-6, 1e-9, 1);
            GpsaParameters.Bool(d, "XAutoScalingAmpVsTime", true);
            GpsaParameters.Double(d, "XRefValueAmpVsDistance", 0, -1e6, 1e6);
            GpsaParameters.Double(d, "XScaleDivAmpVsDistance", 1665, 1, 1e6);
            foreach (string flag in new[] { "Equalization", "FrameTracking", "IsFrameSync", "Sample Rate State", "Bar Graph On" })
                GpsaParameters.Bool(d, flag, flag != "Bar Graph On");
            foreach (string flag in new[] { "InvalidLCH", "InvalidSlot", "SyncTrigFlag" })
                GpsaParameters.Bool(d, flag, false);
            GpsaParameters.Freq(d, "Sample Rate", 10e6, 1e6, 100e6);
            GpsaParameters.Double(d, "Aperture", 16, 1, 1000);
            GpsaParameters.Time(d, "TrigDelayNAvg", 0, -1, 1);
            GpsaParameters.Int(d, "Start Carrier Number", 0, 0, Carriers - 1);
            GpsaParameters.Int(d, "Stop Carrier Number", Carriers - 1, 0, Carriers - 1);
            GpsaParameters.Int(d, "Time Slot Start", 0, 0, 39);
            GpsaParameters.Int(d, "Time Slot Len", 1, 1, 40);
            GpsaParameters.Int(d, "Timeslot Index", 0, 0, 39);
            GpsaParameters.Int(d, "Current TS Start", 0, 0, 39);
            GpsaParameters.Int(d, "SyncCurrentSlot", 0, 0, 39);
            GpsaParameters.Int(d, "SLCH Number", 0, 0, Channels - 2);
            GpsaParameters.Int(d, "LCH_Number", Channels, 1, Channels);
            GpsaParameters.Int(d, "RegionIndex", 0, 0, 100);
            GpsaParameters.Int(d, "TransIndex", 0, 0, 100);
            GpsaParameters.Int(d, "ResetPeriod_Count", 0, 0, 1000000);
            // The logical channels: channel k takes time slots 5k on, five slots each; modulation, codes and interleaving as configured.
            d["LCH_Start"] = new IntParameterArray("LCH_Start", Channels, 0, 0, 39);
            d["LCH_Length"] = new IntParameterArray("LCH_Length", Channels, 5, 1, 40);
            foreach (string name in new[] { "LCH_ModType", "LCH_RS", "LCH_LDPC", "LCH_Interleaving", "LCH_Scramble" })
                d[name] = new IntParameterArray(name, Channels, 1, 0, 7);
            IIntParameterArray starts = (IIntParameterArray)d["LCH_Start"];
            for (int k = 0; k < Channels; k++) starts[k].Value = 5 * k;
            d["PlatformDatabase"] = GpsaParameters.CreatePlatformDatabase();
            foreach (string result in new[] { "EVM", "MER", "EVMpk", "MERpk", "PkToPkAmptdVsFreq", "PkToPkPhaseVsFreq", "PkToPkGroupDelayVsFreq" })
                GpsaParameters.Double(d, result, 0, -1e12, 1e12);
            GpsaParameters.Int(d, "EVMpkPos", 0, -Carriers, Carriers - 1);
            GpsaParameters.Int(d, "MERpkPos", 0, -Carriers, Carriers - 1);
            foreach (string trace in new[] { "IqMeas", "IqRef", "ChanelAmpResponse", "MERvsSlot" })
                d[trace] = new SAListParameter<float>(trace);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerDataHandler.MARKER_NUM, typeof(MarkerTrace), MarkerTrace.PolarTrace);
            // The mode is the FFT size, a number (4096 in an 8 MHz channel); a limit test not run is disabled, from the preset on.
            GpsaParameters.Enum(d, "Mode", 4096);
            // The group delay view reads its reference positions as numbers (the position's index).
            GpsaParameters.Enum(d, "XRefPositionGDVsSubcarr", (int)XRefPosition.Left);
            GpsaParameters.Enum(d, "YRefPositionLinGDVsSubcarr", (int)YRefPosition.Top);
            foreach (string test in new[] { "MERTest", "MaxFlatnessTest", "MinFlatnessTest" })
                GpsaParameters.Enum(d, test, Types.LimitTestResult.Disable);
            RememberPresets();
            MarkerDataHandler = new MarkerDataHandler(d);
            Measure();
            // Measuring continuously, a new capture is in once the view has drawn the last one.
            IBooleanParameter updated = d.SafeGet<IBooleanParameter>("IsResultsUpdated");
            updated.AfterValueChanged += (s, e) => { if (!updated.Value && ContinuousMode.Value) updated.Value = true; };
        }

        /// <summary>
        /// Demodulates as the DTMB measurement does, then gives the CMMB names their results: the measured and ideal
        /// points, the channel amplitude response, the EVM and MER and the spread of the channel response.
        /// </summary>
        /// <summary>The subcarriers of a CMMB symbol: 3077 with the 4096 point FFT, 629 with the 1024 point one.</summary>
        protected override int CarrierCount {
            get { IEnumParameter mode = DataDictionary.SafeGet<IEnumParameter>("Mode"); return mode != null && mode.Value is int ? ((int)mode.Value == 4096 ? 3077 : 629) : Carriers; }
        }

        /// <summary>The CMMB views number the subcarriers from the middle one (-1538 to 1538 with the 4096 point FFT).</summary>
        protected override int FirstCarrier { get { return -(CarrierCount / 2); } }

        public override void Measure() {
            base.Measure();
            IDataDictionary d = DataDictionary;
            if (!((DataDictionary)d).Contains("IqMeas"))
                return;
            float[] amp = d.SafeGet<SAListParameter<float>>("AmpvsCarrier").Value;
            float[] mer = d.SafeGet<SAListParameter<float>>("MERvsCarrier").Value;
            d.SafeGet<SAListParameter<float>>("IqMeas").Value = d.SafeGet<SAListParameter<float>>("ResIqMeas").Value;
            d.SafeGet<SAListParameter<float>>("IqRef").Value = d.SafeGet<SAListParameter<float>>("ConstelRef").Value;
            d.SafeGet<SAListParameter<float>>("ChanelAmpResponse").Value = ImpulseOnSamples((int)d.SafeGet<IEnumParameter>("Mode").Value);
            double evm = d.SafeGet<IDoubleParameter>("dtmbEVM").Value;
            d.SafeGet<IDoubleParameter>("EVM").Value = evm;
            d.SafeGet<IDoubleParameter>("MER").Value = -20 * Math.Log10(Math.Max(evm / 100, 1e-15));
            // The peaks: the subcarrier with the largest error, and the one with the lowest MER.
            float[] evms = d.SafeGet<SAListParameter<float>>("EVMvsCarrier").Value;
            int worstEvm = 0, worstMer = 0;
            for (int c = 1; c < evms.Length; c++) {
                if (evms[c] > evms[worstEvm]) worstEvm = c;
                if (mer[c] < mer[worstMer]) worstMer = c;
            }
            d.SafeGet<IDoubleParameter>("EVMpk").Value = evms.Length > 0 ? evms[worstEvm] : 0;
            d.SafeGet<IIntParameter>("EVMpkPos").Value = worstEvm + FirstCarrier;
            d.SafeGet<IDoubleParameter>("MERpk").Value = mer.Length > 0 ? mer[worstMer] : 0;
            d.SafeGet<IIntParameter>("MERpkPos").Value = worstMer + FirstCarrier;
            // The CMMB displays know an unused limit test as disabled.
            foreach (string test in new[] { "MERTest", "MaxFlatnessTest", "MinFlatnessTest" })
                if (Types.LimitTestResult.Off.Equals(d.SafeGet<IEnumParameter>(test).Value))
                    d.SafeGet<IEnumParameter>(test).Value = Types.LimitTestResult.Disable;
            d.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value = Spread(amp);
            d.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value = Spread(d.SafeGet<SAListParameter<float>>("PhasevsCarrier").Value);
            d.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value = Spread(d.SafeGet<SAListParameter<float>>("GDvsCarrier").Value);
            Summarize("", "FrequencyError", null);
            NameImbalance("GainImbalancedB", "QuadErr", "TimingSkew");
            // Each point's kind: continual pilots on every 38th subcarrier, scattered pilots on every 8th (from 1 on even
            // symbols, from 5 on odd ones), data on the others; the EVM and MER of each kind.
            float[] iq = d.SafeGet<SAListParameter<float>>("ResIqMeas").Value, ideal = IdealPoints;
            int carriers = CarrierCount, symbols = iq.Length / 2 / Math.Max(1, carriers);
            Func<int, int, int> kind = (s, c) => c % 38 == 0 ? 1 : c % 8 == (s % 2 == 0 ? 1 : 5) ? 2 : 0;
            string[] kinds = { "Data", "ContPilot", "ScatPilot" };
            for (int k = 0; k < kinds.Length; k++) {
                double[] e = PointErrors(iq, ideal, carriers, (s, c) => kind(s, c) == k);
                Result(d, kinds[k] + "EVM", e[0]);
                Result(d, kinds[k] + "MER", e[1]);
            }
            // The frame starts where the capture does: the averaged trigger delay is the single capture's.
            if (!((DataDictionary)d).Contains("TrigDelay")) GpsaParameters.Time((DataDictionary)d, "TrigDelay", 0, -1, 1);
            d.SafeGet<ITimeParameter>("TrigDelay").Value = d.SafeGet<ITimeParameter>("TrigDelayNAvg").Value;
            // The MER of each of the frame's 40 time slots: the points spread evenly over the measured slots (in turn those of every
            // logical channel the channel table assigns, or the set time slots, or the whole frame), each slot's MER over its
            // own; -999 where no slot was measured.
            bool[] measured = new bool[40];
            object type = d.SafeGet<IEnumParameter>("EVM Meas Type").Value;
            IIntParameterArray starts = (IIntParameterArray)d["LCH_Start"], lengths = (IIntParameterArray)d["LCH_Length"];
            for (int t = 0; t < 40; t++) {
                if (enumEVMMeasType.PLCH.Equals(type)) {
                    for (int lch = 0; lch < d.SafeGet<IIntParameter>("LCH_Number").Value; lch++)
                        measured[t] |= t >= starts[lch].Value && t < starts[lch].Value + lengths[lch].Value;
                } else if (enumEVMMeasType.Timeslot.Equals(type)) {
                    int first = d.SafeGet<IIntParameter>("Time Slot Start").Value;
                    measured[t] = t >= first && t < first + d.SafeGet<IIntParameter>("Time Slot Len").Value;
                } else measured[t] = true;
            }
            int[] order = Enumerable.Range(0, 40).Where(t => measured[t]).ToArray();
            float[] slots = new float[40];
            for (int slot = 0; slot < slots.Length; slot++) {
                int place = Array.IndexOf(order, slot);
                slots[slot] = place < 0 ? -999
                    : (float)PointErrors(iq, ideal, carriers, (s, c) => (long)(s * carriers + c) * order.Length / Math.Max(1, symbols * carriers) == place)[1];
            }
            d.SafeGet<SAListParameter<float>>("MERvsSlot").Value = slots;
            d.SafeGet<IBooleanParameter>("IsResultsUpdated").Value = true;
        }

        private static double Spread(float[] values) {
            if (values == null || values.Length == 0) return 0;
            float min = float.MaxValue, max = float.MinValue;
            foreach (float v in values) { min = Math.Min(min, v); max = Math.Max(max, v); }
            return max - min;
        }

        public override void AbortAndRestart() {
            Measure();
        }

        public new MarkerDataHandler MarkerDataHandler { get; private set; }
    }
}
