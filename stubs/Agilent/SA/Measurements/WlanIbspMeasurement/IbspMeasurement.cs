// Stand-in for the host's WLAN in-band spurious measurement (TV white space channels: 8 MHz channels
// from channel 21 at 470 MHz): the swept settings of the analyzer (GPSAMeasurement) and the ones the
// screen reads, and a result computed from them: a WLAN carrier of the information bandwidth at the
// ACLR centre frequency, 10 dB below the RF reference level, over a noise floor; its spectrum across
// the span (each point varying about its level as the detector reads it), its envelope over the sweep time, the power of each channel in the span, the reference
// (carrier) channel's number and power, and the two channels on each side tested against their
// limits relative to the carrier.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public class IbspMeasurement : GPSAMeasurement {
        public const int Markers = 12;
        private const double NoiseFloor = -90;
        private static readonly string[] Offsets = { "Neg2", "Neg1", "Pos1", "Pos2" };
        private const double GridStart = 470e6, ChannelWidth = 8e6;
        private const int GridFirstChannel = 21;
        private readonly Random _noise = new Random(1);

        public IbspMeasurement() {
            IDataDictionary d = DataDictionary;
            Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            Enum(d, "MeasMethod", MeasureMethod.Triggered);
            // The screen's one detector (the trace menu reads it, not the swept analyzer's per-trace ones).
            Enum(d, "Detector", Detector.Normal);
            Bool(d, "Detector Auto", true);
            // One view choice under both names: the summary measurements' name (the screen) and its own (the View/Display menu).
            d[SAMParameterNameString.ViewSelect] = Enum(d, "ViewSelect", ViewSelect.Spectrum);
            Int(d, "ChannelNum", 1, 1, 200);
            Freq(d, "TxFrequency", 2.412e9, 10e6, 6e9);
            Freq(d, "ACLRCenterFrequency", 494e6, 10e6, 6e9);
            for (int i = 1; i <= 3; i++) Freq(d, "ACLRChannel" + i, 494e6 + ChannelWidth * i, 10e6, 6e9);
            Freq(d, "InfoBw", 6e6, 1e3, 160e6);
            ((IFrequencyParameter)d["Span"]).Value = 40e6;
            Freq(d, "StartFrequency", 474e6, 0, 6e9);
            Freq(d, "StopFrequency", 514e6, 0, 6e9);
            Freq(d, "Resolution Band Width", 100e3, 1, 8e6);
            Amp(d, "ReferenceLevel_RF", 0, -170, 30);
            Rel(d, "ScalePerDivision_RF", 10, 0.1, 20);
            Enum(d, "YRefPosition_RF", YRefPosition.Top);
            Bool(d, "YAutoScale_RF", false);
            Bool(d, "YAutoScale_FFT", false);
            Enum(d, "YRefPosition", YRefPosition.Top);
            Time(d, "XReferenceValue", 0, -1, 1);
            Time(d, "XScalePerDivision", 100e-6, 1e-9, 1);
            Enum(d, "XRefPosition_RfEnv", XRefPositionRfEnv.Left);
            Bool(d, "XAutoScale_RfEnv", true);
            Double(d, "SampleInterval", 1e-6, 1e-9, 1);
            Time(d, "AclrAcqTime", 1e-3, 1e-6, 1);
            Time(d, "FftStopTime", 1e-3, 0, 1);
            Time(d, "GuardStartTime", 0, 0, 1);
            Time(d, "TimeGuardDelay", 0, 0, 1);
            Time(d, "GateReference", 0, 0, 1);
            Time(d, "CompensatedGateDelay", 1e-6, 0, 1);
            Time(d, "CompensatedGateLength", 1e-6, 0, 1);
            Time(d, "GateMinFast", 0, 0, 1);
            Bool(d, "GateView", false);
            Int(d, "SweepNum", 0, 0, int.MaxValue);
            Bool(d, "SweepPointsAuto", true);
            Int(d, "PowerClass", 1, 1, 4);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "Calculate Climits Fail", false);
            Int(d, "NumOfExceptions", 0, 0, int.MaxValue);
            Int(d, "TxRefIndex", 24, 0, 1000);
            Amp(d, "TxRefPower", 0, -1000, 1000);
            foreach (string side in Offsets) {
                Rel(d, side + "TxPower", 0, -1000, 1000);
                Enum(d, side + "LimitTest", LimitTestResult.Pass);
            }
            d["RfEnvelopeTrace"] = new SAListParameter<float>("RfEnvelopeTrace");
            d["SpectrumTrace"] = new SAListParameter<float>("SpectrumTrace");
            d["BandPowers"] = new SAListParameter<double>("BandPowers");
            d["BandPowersLimitTest"] = new SAListParameter<float>("BandPowersLimitTest");
            d["LimitBandPowers"] = new SAListParameter<float>("LimitBandPowers");
            d["MeasConfig"] = new MeasConfig { UseCFStep = true, SupportAmpcor = false };

            // Markers: state, type, trace, reference and position.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.RfSpectrum);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", Markers, 2.412e9, -1e12, 1e12);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", Markers, 2.412e9, -1e12, 1e12);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", Markers, 0, 0, 1e6);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", Markers, 0, -1000, 1000);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", Markers, 0, 0, Markers);
            Int(d, "SelectedMarker", 1, 1, Markers);
            d[IBSpuriousNames.MarkerFunctionType] = new EnumParameterArray(IBSpuriousNames.MarkerFunctionType, Markers, typeof(MarkerFunctionType), MarkerFunctionType.Off);
            foreach (string band in new[] { IBSpuriousNames.MarkerBandSpan, IBSpuriousNames.MarkerBandLeft, IBSpuriousNames.MarkerBandRight })
                d[band] = new DoubleParameterArray(band, Markers, 0, 0, 1e12);
            MarkerDataHandler = new IbspMarkerDataHandler(d, ValueAt, Range) { WritesMarkerLevel = true, DeltaXRelative = true };

            GpsaParameters.RememberPresets(d);
            Measure();
            foreach (string name in new[] { "ACLRCenterFrequency", "Span", "InfoBw", "ReferenceLevel_RF", "Sweep Points", "Sweep Time", "GateView" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
        }

        public IbspMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public MeasConfig MeasConfig { get { return (MeasConfig)DataDictionary["MeasConfig"]; } }

        /// <summary>The gate view's time-domain trace.</summary>
        public ZeroSpanTraceHolder GateViewTraceHolder { get; } = new ZeroSpanTraceHolder();

        private double Value(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private float[] Trace(int trace) {
            return ((SAListParameter<float>)DataDictionary[trace == (int)MarkerTrace.RfEnvelope ? "RfEnvelopeTrace" : "SpectrumTrace"]).Value;
        }

        /// <summary>The x range of a trace: the envelope's samples at the sample interval (as its graph draws them), the start to stop frequency of the spectrum.</summary>
        private Tuple<double, double> Range(int trace) {
            return trace == (int)MarkerTrace.RfEnvelope ? Tuple.Create(0.0, Value("SampleInterval") * Math.Max(0, (Trace(trace) ?? new float[0]).Length - 1)) : Tuple.Create(Value("StartFrequency"), Value("StopFrequency"));
        }

        private double ValueAt(int trace, double x) {
            float[] t = Trace(trace);
            if (t == null || t.Length == 0) return NoiseFloor;
            Tuple<double, double> r = Range(trace);
            double span = r.Item2 - r.Item1;
            int i = span == 0 ? 0 : (int)Math.Round((x - r.Item1) / span * (t.Length - 1));
            return t[Math.Max(0, Math.Min(t.Length - 1, i))];
        }

        /// <summary>The carrier's level at a frequency: flat across the information bandwidth, falling 40 dB a bandwidth outside it.</summary>
        private double Level(double f, double carrier, double center, double bw) {
            double outside = Math.Max(0, Math.Abs(f - center) - bw / 2);
            double level = carrier - 40 * outside / bw;
            return 10 * Math.Log10(Math.Pow(10, level / 10) + Math.Pow(10, NoiseFloor / 10));
        }

        /// <summary>Computes the traces, channel powers and limit tests from the present settings.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            int n = Math.Max(2, (int)Value("Sweep Points"));
            double center = Value("ACLRCenterFrequency"), span = Value("Span"), bw = Value("InfoBw");
            double start = center - span / 2, stop = center + span / 2;
            ((IFrequencyParameter)d["StartFrequency"]).Value = start;
            ((IFrequencyParameter)d["StopFrequency"]).Value = stop;
            double carrier = Value("ReferenceLevel_RF") - 10;
            float[] spectrum = new float[n];
            // Each point varies about its level, from -1.25 to +1 dB, as the power in the RBW does from sweep to sweep.
            for (int i = 0; i < n; i++) spectrum[i] = (float)(Level(start + (stop - start) * i / (n - 1), carrier, center, bw) + 10 * Math.Log10(0.75 + 0.5 * _noise.NextDouble()));
            ((SAListParameter<float>)d["SpectrumTrace"]).Value = spectrum;

            // The envelope: the carrier's power during the burst (the middle 80% of the sweep), the noise floor outside it.
            double inBand = carrier + 10 * Math.Log10(bw / Value("Resolution Band Width"));
            ((SAListParameter<float>)d["RfEnvelopeTrace"]).Value = GateViewTraceHolder.HoldBurst(n, inBand, NoiseFloor, Value("GateViewSweepTime"));

            // Channel powers: each whole channel of the grid's width across the span; the reference is the carrier's channel.
            int bands = Math.Max(1, (int)(span / ChannelWidth));
            double[] powers = new double[bands];
            for (int k = 0; k < bands; k++) powers[k] = ChannelPower(start + (k + 0.5) * ChannelWidth, ChannelWidth, carrier, center, bw);
            double reference = ChannelPower(center, ChannelWidth, carrier, center, bw);
            ((IAmplitudeParameter)d["TxRefPower"]).Value = reference;
            ((IIntParameter)d["TxRefIndex"]).Value = GridFirstChannel + (int)Math.Round((center - ChannelWidth / 2 - GridStart) / ChannelWidth);
            // The side channels: two below and two above the carrier's, each against its limit relative to the carrier.
            double[] limits = { -40, -25, -25, -40 };
            int[] offsets = { -2, -1, 1, 2 };
            bool fail = false;
            for (int k = 0; k < 4; k++) {
                double relative = ChannelPower(center + offsets[k] * ChannelWidth, ChannelWidth, carrier, center, bw) - reference;
                ((IRelativeAmplitudeParameter)d[Offsets[k] + "TxPower"]).Value = relative;
                bool failed = relative > limits[k];
                ((IDataObject)d[Offsets[k] + "LimitTest"]).Value = failed ? LimitTestResult.Fail : LimitTestResult.Pass;
                fail |= failed;
            }
            float[] bandLimits = new float[bands], tests = new float[bands];
            for (int k = 0; k < bands; k++) {
                int away = (int)Math.Round((start + (k + 0.5) * ChannelWidth - center) / ChannelWidth);
                bandLimits[k] = (float)(reference + (away == 0 ? 0 : Math.Abs(away) == 1 ? limits[1] : limits[0]));
                tests[k] = away != 0 && powers[k] > bandLimits[k] ? 1 : 0;
            }
            ((SAListParameter<double>)d["BandPowers"]).Value = powers;
            ((SAListParameter<float>)d["BandPowersLimitTest"]).Value = tests;
            ((SAListParameter<float>)d["LimitBandPowers"]).Value = bandLimits;
            ((IIntParameter)d["NumOfExceptions"]).Value = Array.FindAll(tests, t => t > 0).Length;
            ((IBooleanParameter)d["Calculate Climits Fail"]).Value = fail;
            ResultsUpdated = true;
        }

        /// <summary>The power in a channel of the given width at f0, from the carrier's spectrum.</summary>
        private double ChannelPower(double f0, double width, double carrier, double center, double bw) {
            double sum = 0;
            const int steps = 100;
            for (int i = 0; i < steps; i++) sum += Math.Pow(10, Level(f0 - width / 2 + width * (i + 0.5) / steps, carrier, center, bw) / 10);
            return 10 * Math.Log10(sum / steps * width / Value("Resolution Band Width"));
        }
    }
}
