// Stand-in for the host's Bluetooth transmit analysis measurement: the swept settings of the analyzer (GPSAMeasurement)
// and the ones the screen reads, and a result computed from them: one packet of the chosen (or, with auto detect, the
// radio standard's first) packet type on the centre frequency, 10 dB below the RF reference level, its burst length
// from its slots; its RF envelope over the acquisition time, its spectrum across the span, its demodulated waveform
// (the GFSK frequency deviation of a PRBS9 payload for the basic rate, the I/Q points of its DPSK or GFSK symbols for
// the others), and its metrics (power, frequency offsets, deviations, drift, DEVM) for each burst as current, max, min
// and average, each tested against its limits.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BtModeStateFactory;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;
using PacketTypeEnum = Agilent.SA.MAC.BTEnums.PacketTypeEnum;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public class TransmitAnalysisMeasurement : GPSAMeasurement {
        public const int Markers = 12, Bursts = 10;
        private const double NoiseFloor = -90, FirstChannel = 2402e6, SymbolRate = 1e6;

        // The results a burst has, each held as current, max, min and average (four slots a burst).
        private static readonly string[] AmpResults = { "PeakPower", "AvgPower", "GFSKAvgPower", "DPSKAvgPower" };
        private static readonly string[] FreqResults = { "CarrierFreq", "DeltaF1Avg", "DeltaF2Avg", "MaxDF1Max", "MaxDF2Max", "MinDF1Max", "MinDF2Max", "MaxDrift", "MaxDriftRate", "OffsetOmegaI", "OffsetOmegaO", "OffsetOmegaIPlusO" };
        private static readonly string[] DoubleResults = { "DeltaF2Passes", "DeltaF2F1Ratio", "DEVMrms", "DEVMpeak", "BER" };

        public TransmitAnalysisMeasurement() {
            IDataDictionary d = DataDictionary;
            d[SAMParameterNameString.ViewSelect] = Enum(d, "ViewSelect", ViewSelect.PacketAnalysis);
            Enum(d, "RadioMode", RadioStd.BASIC);
            Enum(d, "LEPhy", LEPhyEnum.One_Mbps);
            Enum(d, "Geography", Geography.Others);
            Enum(d, "LMHChannel", LMHChannel.Low);
            Enum(d, "UIacketType", PacketTypeEnum.AutoDetect);
            Enum(d, "DetectPacketType", PacketTypeEnum.DH1);
            Bool(d, "PacketTypeDetectAuto", true);
            Enum(d, "BurstSyncType", BurstSyncType.Header);
            Enum(d, "HoldResultType", HoldResultType.EntireBurst);
            Enum(d, "AverageType", AverageType.Log);
            Enum(d, "IFFilterType", IbemMeasurement.FilterType.Gaussian);
            Bool(d, "IFGain", false);
            Bool(d, "IFGainAuto", true);
            Bool(d, "IQCompensation", false);
            Double(d, "ChannelNum", 0, 0, 78);
            ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel;
            ((IFrequencyParameter)d["Span"]).Value = 4e6;
            Freq(d, "InfoBw", 1e6, 1e3, 10e6);
            Freq(d, "ActualRfSpectrumRBW", 3e3, 1, 10e6);
            Double(d, "Delta Freq", 0, -1e9, 1e9);
            Double(d, "Start Freq", FirstChannel - 2e6, 0, 6e9);
            Time(d, "BTModeAcqTime", 3.5e-3, 1e-4, 0.1);
            Double(d, "SampleInterval", 1e-6, 1e-9, 1);
            Time(d, "DemodTime", 700e-6, 1e-6, 0.1);
            Time(d, "DemodSampleInterval", 1e-6, 1e-9, 1e-3);
            Int(d, "FftPoints", 1024, 64, 65536);
            Int(d, "CurrentBurst", 0, 0, Bursts - 1);
            foreach (string name in new[] { "OutputPowerStartMarker", "GFSKStartMarker", "DPSKStartMarker" }) Double(d, name, 0.1, 0, 100);
            foreach (string name in new[] { "OutputPowerStopMarker", "GFSKStopMarker", "DPSKStopMarker" }) Double(d, name, 0.9, 0, 100);

            // Scales of the three graphs.
            Amp(d, "ReferenceLevel_RF", 0, -170, 30);
            Rel(d, "ScalePerDivision_RF", 10, 0.1, 20);
            Amp(d, "ReferenceLevel_FFT", 0, -170, 30);
            Rel(d, "ScalePerDivision_FFT", 10, 0.1, 20);
            Freq(d, "ReferenceLevel_Demod", 0, -1e6, 1e6);
            Freq(d, "ScalePerDivision_Demod", 50e3, 1, 1e6);
            foreach (string graph in new[] { "RF", "FFT", "Demod" }) {
                Enum(d, "YRefPosition_" + graph, graph == "Demod" ? YRefPosition.Center : YRefPosition.Top);
                Bool(d, "YAutoScale_" + graph, false);
            }
            foreach (string graph in new[] { "RF", "Demod" }) {
                Time(d, "XReferenceValue_" + graph, 0, -1, 1);
                Time(d, "XScalePerDivision_" + graph, graph == "RF" ? 350e-6 : 70e-6, 1e-9, 1);
                Enum(d, "XRefPosition_" + graph, XRefPosition.Left);
                Bool(d, "XAutoScale_" + graph, true);
            }

            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "CoupleMarkers", false);
            Bool(d, "LimitTestState", true);
            Bool(d, "Calculate Climits Fail", false);
            d["MeasConfig"] = new MeasConfig { UseCFStep = true, SupportAmpcor = false };

            // Limits.
            Amp(d, "AvgPowerUpper", 20, -200, 100);
            Amp(d, "AvgPowerLower", -20, -200, 100);
            Amp(d, "PeakPowerUpper", 23, -200, 100);
            Rel(d, "PeakPowerRel", 3, -100, 100);
            Rel(d, "RelPowerUpper", 1, -100, 100);
            Rel(d, "RelPowerLower", -4, -100, 100);
            Freq(d, "ICFTUpper", 75e3, -1e6, 1e6);
            Freq(d, "ICFTLower", -75e3, -1e6, 1e6);
            Freq(d, "DF1AvgUpper", 175e3, 0, 1e6);
            Freq(d, "DF1AvgLower", 140e3, 0, 1e6);
            Freq(d, "DF2MaxLower", 115e3, 0, 1e6);
            Double(d, "DF2DF1RatioLower", 0.8, 0, 10);
            foreach (string drift in new[] { "DH1", "DH3", "DH5", "LE" }) {
                double limit = drift == "DH1" ? 25e3 : drift == "LE" ? 50e3 : 40e3;
                Freq(d, drift + "DriftUpper", limit, -1e6, 1e6);
                Freq(d, drift + "DriftLower", -limit, -1e6, 1e6);
                Freq(d, drift + "DriftRateUpper", 20e3, -1e6, 1e6);
                Freq(d, drift + "DriftRateLower", -20e3, -1e6, 1e6);
            }
            foreach (string offset in new[] { "FreqOffsetWI", "TotalFreqOffset" }) {
                Freq(d, offset + "Upper", 75e3, -1e6, 1e6);
                Freq(d, offset + "Lower", -75e3, -1e6, 1e6);
            }
            Freq(d, "FreqOffsetWOUpper", 10e3, -1e6, 1e6);
            Freq(d, "FreqOffsetWOLower", -10e3, -1e6, 1e6);
            Double(d, "RmsDevmDQPSKUpper", 0.2, 0, 1);
            Double(d, "RmsDevmD8PSKUpper", 0.13, 0, 1);
            Double(d, "PeakDevmDQPSKUpper", 0.35, 0, 1);
            Double(d, "PeakDevmD8PSKUpper", 0.25, 0, 1);
            Double(d, "Pcnt99DevmDQPSKUpper", 0.3, 0, 1);
            Double(d, "Pcnt99DevmD8PSKUpper", 0.2, 0, 1);
            foreach (string test in new[] { "AvgPowerTestUpper", "AvgPowerTestLower", "PeakPowerTestUpper", "ICFTTestUpper", "ICFTTestLower", "DF1AvgTestUpper", "DF1AvgTestLower", "DF2MaxTestLower", "DF2DF1RatioTestLower", "DriftTestUpper", "DriftTestLower", "DriftRateTestUpper", "DriftRateTestLower", "RelPowerTestUpper", "RelPowerTestLower", "FreqOffsetWITestUpper", "FreqOffsetWITestLower", "FreqOffsetWOTestUpper", "FreqOffsetWOTestLower", "TotalFreqOffsetTestUpper", "TotalFreqOffsetTestLower", "RmsDevmTest", "PeakDevmTest", "Pcnt99DevmTest" })
                Enum(d, test, LimitTestResult.Pass);

            // Results: four slots (current, max, min, average) a burst, or one a burst.
            foreach (string name in AmpResults) d[name] = new AmplitudeParameterArray(name, 4 * Bursts, double.NaN, -1000, 1000);
            foreach (string name in FreqResults) d[name] = new FrequencyParameterArray(name, 4 * Bursts, double.NaN, -1e9, 1e9);
            foreach (string name in DoubleResults) d[name] = new DoubleParameterArray(name, 4 * Bursts, double.NaN, -1e9, 1e9);
            d["RelativePower"] = new RelativeAmplitudeParameterArray("RelativePower", 4 * Bursts, double.NaN, -1000, 1000);
            d["GuardInterval"] = new TimeParameterArray("GuardInterval", 4 * Bursts, double.NaN, -1, 1);
            d["ErrorBits"] = new IntParameterArray("ErrorBits", 4 * Bursts, -1, -1, int.MaxValue);
            d["DeltaF1Groups"] = new IntParameterArray("DeltaF1Groups", 4 * Bursts, -1, -1, int.MaxValue);
            // The payload is read both by burst and by the burst's first slot.
            d["Payload"] = new IntParameterArray("Payload", 4 * Bursts, -1, -1, 65535);
            d["PayloadLength"] = new IntParameterArray("PayloadLength", 4 * Bursts, -1, -1, int.MaxValue);
            d["DEVM99Pc"] = new DoubleParameterArray("DEVM99Pc", Bursts, double.NaN, -1e9, 1e9);
            d["DEVM99PassPc"] = new DoubleParameterArray("DEVM99PassPc", Bursts, double.NaN, -1e9, 1e9);
            d["RfEnvelopeTrace"] = new SAListParameter<float>("RfEnvelopeTrace");
            d["SpectrumTrace"] = new SAListParameter<float>("SpectrumTrace");
            d["DemodWaveform"] = new SAListParameter<float>("DemodWaveform");

            // Markers: state, type, trace, reference and position, and the band function of each.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.RfEnvelope);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", Markers, 0, -1e12, 1e12);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", Markers, 0, -1e12, 1e12);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", Markers, 0, -1e9, 1e9);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", Markers, 0, 0, Markers);
            Int(d, "SelectedMarker", 1, 1, Markers);
            d[CBluetoothNames.MarkerFunctionType] = new EnumParameterArray(CBluetoothNames.MarkerFunctionType, Markers, typeof(MarkerFunctionType), MarkerFunctionType.Off);
            foreach (string band in new[] { CBluetoothNames.MarkerBandSpan, CBluetoothNames.MarkerBandLeft, CBluetoothNames.MarkerBandRight })
                d[band] = new DoubleParameterArray(band, Markers, 0, 0, 1e12);
            MarkerDataHandler = new BluetoothMarkerDataHandler(d, ValueAt, Range) { WritesMarkerLevel = true, DeltaXRelative = true };

            ((IDataObject)d["ChannelNum"]).AfterValueChanged += (s, e) => {
                ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel + 1e6 * Value("ChannelNum");
            };
            GpsaParameters.RememberPresets(d);
            Measure();
            foreach (string name in new[] { "Center Frequency", "Span", "ReferenceLevel_RF", "RadioMode", "LEPhy", "UIacketType", "BTModeAcqTime", "DemodTime", "FftPoints", "CurrentBurst",
                "AvgPowerUpper", "AvgPowerLower", "PeakPowerUpper", "ICFTUpper", "ICFTLower", "DF1AvgUpper", "DF1AvgLower", "DF2MaxLower", "DF2DF1RatioLower" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
            foreach (string drift in new[] { "DH1", "DH3", "DH5", "LE" })
                foreach (string limit in new[] { "DriftUpper", "DriftLower" })
                    ((IDataObject)d[drift + limit]).AfterValueChanged += (s, e) => Measure();
        }

        public BluetoothMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public MeasConfig MeasConfig { get { return (MeasConfig)DataDictionary["MeasConfig"]; } }

        private double Value(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private RadioStd Radio { get { return (RadioStd)((IEnumParameter)DataDictionary["RadioMode"]).Value; } }

        /// <summary>The packet measured: the chosen type, or with auto detect the radio standard's first packet.</summary>
        private PacketTypeEnum Packet() {
            PacketTypeEnum chosen = (PacketTypeEnum)((IEnumParameter)DataDictionary["UIacketType"]).Value;
            if (chosen != PacketTypeEnum.AutoDetect) return chosen;
            switch (Radio) {
                case RadioStd.ENHANCED: return PacketTypeEnum._2_DH1;
                case RadioStd.LE: case RadioStd.BLE_2M: case RadioStd.BT4_LE_LR:
                    return Radio == RadioStd.BLE_2M ? PacketTypeEnum.LE_2M : Radio == RadioStd.BT4_LE_LR ? PacketTypeEnum.LE_Coded : PacketTypeEnum.LE_1M;
                default: return PacketTypeEnum.DH1;
            }
        }

        /// <summary>The packet's slots (1, 3 or 5) from its name; LE packets count as one.</summary>
        private static int Slots(PacketTypeEnum p) {
            string n = p.ToString();
            return n.EndsWith("3") ? 3 : n.EndsWith("5") ? 5 : 1;
        }

        private static bool IsEdr(PacketTypeEnum p) { return p.ToString().StartsWith("_"); }

        private float[] Trace(int trace) {
            string name = trace == (int)MarkerTrace.RfEnvelope ? "RfEnvelopeTrace" : trace == (int)MarkerTrace.Demod ? "DemodWaveform" : "SpectrumTrace";
            return ((SAListParameter<float>)DataDictionary[name]).Value;
        }

        /// <summary>The x range of a trace: the acquisition time of the envelope, the demod time of the waveform, the span of the spectrum.</summary>
        private Tuple<double, double> Range(int trace) {
            double center = Value("Center Frequency"), span = Value("Span");
            if (trace == (int)MarkerTrace.RfEnvelope) return Tuple.Create(0.0, Value("BTModeAcqTime"));
            if (trace == (int)MarkerTrace.Demod) return Tuple.Create(0.0, Value("DemodTime"));
            return Tuple.Create(center - span / 2, center + span / 2);
        }

        private double ValueAt(int trace, double x) {
            float[] t = Trace(trace);
            if (t == null || t.Length == 0) return NoiseFloor;
            Tuple<double, double> r = Range(trace);
            double span = r.Item2 - r.Item1;
            int i = span == 0 ? 0 : (int)Math.Round((x - r.Item1) / span * (t.Length - 1));
            return t[Math.Max(0, Math.Min(t.Length - 1, i))];
        }

        /// <summary>The payload bits: PRBS9 (x^9 + x^5 + 1).</summary>
        private static int[] Prbs9(int n) {
            int[] bits = new int[n];
            int reg = 0x1FF;
            for (int i = 0; i < n; i++) {
                int b = ((reg >> 8) ^ (reg >> 4)) & 1;
                bits[i] = reg & 1;
                reg = ((reg << 1) | b) & 0x1FF;
            }
            return bits;
        }

        /// <summary>Computes the traces and metrics from the present settings, and tests the metrics against their limits.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            PacketTypeEnum packet = Packet();
            ((IEnumParameter)d["DetectPacketType"]).Value = packet;
            bool edr = IsEdr(packet), le = packet.ToString().StartsWith("LE");
            double carrier = Value("ReferenceLevel_RF") - 10, center = Value("Center Frequency"), span = Value("Span");
            double acq = Value("BTModeAcqTime"), burst = le ? 376e-6 : 625e-6 * Slots(packet) - 259e-6;
            double start = 0.1 * acq, stop = Math.Min(acq, start + burst);

            // RF envelope: the carrier's power during the burst, the noise floor outside it, a point each sample interval over the acquisition.
            double dt = Value("SampleInterval");
            int n = Math.Max(2, (int)Math.Round(acq / dt) + 1);
            float[] env = new float[n];
            for (int i = 0; i < n; i++) {
                double t = dt * i;
                env[i] = (float)(t >= start && t <= stop ? carrier : NoiseFloor);
            }
            ((SAListParameter<float>)d["RfEnvelopeTrace"]).Value = env;

            // Spectrum: flat across the 1 MHz channel, falling 30 dB a MHz outside it, over the noise floor.
            int points = Math.Max(2, (int)Value("FftPoints"));
            float[] spectrum = new float[points];
            for (int i = 0; i < points; i++) {
                double f = center - span / 2 + span * i / (points - 1);
                double level = carrier - 30 * Math.Max(0, Math.Abs(f - center) - 0.5e6) / 1e6;
                spectrum[i] = (float)(10 * Math.Log10(Math.Pow(10, level / 10) + Math.Pow(10, NoiseFloor / 10)));
            }
            ((SAListParameter<float>)d["SpectrumTrace"]).Value = spectrum;
            ((IDoubleParameter)d["Start Freq"]).Value = center - span / 2;
            ((IDoubleParameter)d["Delta Freq"]).Value = span / (points - 1);

            // Demodulated waveform: the GFSK deviation (+-160 kHz a bit) of the basic rate and long range LE, else the I/Q of the symbols.
            int symbols = Math.Max(2, (int)(Value("DemodTime") * SymbolRate));
            int[] bits = Prbs9(3 * symbols);
            double deviation = le ? 250e3 : 160e3;
            float[] demod;
            if (Radio == RadioStd.BASIC || Radio == RadioStd.BT4_LE_LR) {
                demod = new float[symbols];
                for (int k = 0; k < symbols; k++) demod[k] = (float)(bits[k] == 1 ? deviation : -deviation);
            } else {
                // pi/4-DQPSK (2 bits a symbol) or 8DPSK (3 bits, the 3-xx packets); GFSK symbols on the unit circle for LE.
                int m = packet.ToString().StartsWith("_3") ? 3 : edr ? 2 : 1;
                demod = new float[2 * symbols];
                double phase = 0;
                for (int k = 0; k < symbols; k++) {
                    int v = 0;
                    for (int j = 0; j < m; j++) v = 2 * v + bits[k * m + j];
                    phase += m == 1 ? (v == 1 ? Math.PI / 2 : -Math.PI / 2) : m == 2 ? Math.PI / 4 * (2 * v + 1) : Math.PI / 4 * v;
                    demod[2 * k] = (float)Math.Cos(phase);
                    demod[2 * k + 1] = (float)Math.Sin(phase);
                }
            }
            ((SAListParameter<float>)d["DemodWaveform"]).Value = demod;

            // Metrics of the current burst (the same ideal packet each burst): current, max, min and average alike.
            int b = (int)Value("CurrentBurst");
            // Every metric is computed from the reference level and the nominal deviation of an
            // ideal packet, not from an acquired signal. The second deviation is fixed at 0.9 of
            // the first, and carrier offset, drift, BER and error bits are fixed at zero, so the
            // same settings always give the same results for every burst.
            double df1 = deviation, df2 = 0.9 * deviation;
            SetAll("PeakPower", b, carrier + 0.5);
            SetAll("AvgPower", b, carrier);
            SetAll("GFSKAvgPower", b, edr ? carrier : double.NaN);
            SetAll("DPSKAvgPower", b, edr ? carrier : double.NaN);
            SetAll("RelativePower", b, edr ? 0 : double.NaN);
            SetAll("CarrierFreq", b, 0);
            SetAll("DeltaF1Avg", b, edr ? double.NaN : df1);
            SetAll("DeltaF2Avg", b, edr ? double.NaN : df2);
            SetAll("MaxDF1Max", b, edr ? double.NaN : df1);
            SetAll("MinDF1Max", b, edr ? double.NaN : df1);
            SetAll("MaxDF2Max", b, edr ? double.NaN : deviation);
            SetAll("MinDF2Max", b, edr ? double.NaN : df2);
            SetAll("DeltaF2Passes", b, edr ? double.NaN : 100);
            SetAll("DeltaF2F1Ratio", b, edr ? double.NaN : df2 / df1);
            SetAll("MaxDrift", b, 0);
            SetAll("MaxDriftRate", b, 0);
            SetAll("OffsetOmegaI", b, edr ? 0 : double.NaN);
            SetAll("OffsetOmegaO", b, edr ? 0 : double.NaN);
            SetAll("OffsetOmegaIPlusO", b, edr ? 0 : double.NaN);
            SetAll("DEVMrms", b, edr ? 0 : double.NaN);
            SetAll("DEVMpeak", b, edr ? 0 : double.NaN);
            SetAll("BER", b, 0);
            SetAll("GuardInterval", b, edr ? 5e-6 : double.NaN);
            SetAll("ErrorBits", b, 0);
            SetAll("DeltaF1Groups", b, edr ? -1 : (int)(burst * SymbolRate / 8));
            foreach (int slot in new[] { b, 4 * b }) {
                ((IIntParameterArray)d["Payload"])[slot].Value = 65411;
                ((IIntParameterArray)d["PayloadLength"])[slot].Value = (int)(burst * SymbolRate / 8);
            }
            ((IDoubleParameterArray)d["DEVM99Pc"])[b].Value = edr ? 0 : double.NaN;
            ((IDoubleParameterArray)d["DEVM99PassPc"])[b].Value = edr ? 100 : double.NaN;

            // Limit tests.
            bool fail = false;
            fail |= Test("AvgPowerTestUpper", carrier > Value("AvgPowerUpper"));
            fail |= Test("AvgPowerTestLower", carrier < Value("AvgPowerLower"));
            fail |= Test("PeakPowerTestUpper", carrier + 0.5 > Value("PeakPowerUpper"));
            fail |= Test("ICFTTestUpper", 0 > Value("ICFTUpper"));
            fail |= Test("ICFTTestLower", 0 < Value("ICFTLower"));
            fail |= Test("DF1AvgTestUpper", !edr && df1 > Value("DF1AvgUpper"));
            fail |= Test("DF1AvgTestLower", !edr && df1 < Value("DF1AvgLower"));
            fail |= Test("DF2MaxTestLower", !edr && df2 < Value("DF2MaxLower"));
            fail |= Test("DF2DF1RatioTestLower", !edr && df2 / df1 < Value("DF2DF1RatioLower"));
            // The drift limits of the packet's length (DH1, DH3 or DH5 slots) or of LE.
            string drift = le ? "LE" : "DH" + Slots(packet);
            fail |= Test("DriftTestUpper", 0 > Value(drift + "DriftUpper"));
            fail |= Test("DriftTestLower", 0 < Value(drift + "DriftLower"));
            ((IBooleanParameter)d["Calculate Climits Fail"]).Value = fail;
            ResultsUpdated = true;
        }

        private void SetAll(string name, int burst, double value) {
            IParameterArray a = (IParameterArray)DataDictionary[name];
            for (int k = 0; k < 4; k++) a[4 * burst + k].Value = a is IIntParameterArray ? (object)(int)value : value;
        }

        private bool Test(string name, bool failed) {
            ((IEnumParameter)DataDictionary[name]).Value = failed ? LimitTestResult.FAIL : LimitTestResult.Pass;
            return failed;
        }
    }
}
