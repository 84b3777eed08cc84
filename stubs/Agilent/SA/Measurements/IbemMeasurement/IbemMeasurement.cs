// Stand-in for the host's Bluetooth in-band emission measurement: the swept settings of the analyzer
// (GPSAMeasurement) and the ones the screen reads, and a result computed from them: a Bluetooth carrier
// (its 20 dB bandwidth the information bandwidth) on the chosen channel (2402 MHz + 1 MHz a channel), 10 dB below the RF
// reference level, over a noise floor; its spectrum across the span, its burst envelope over the sweep
// time, the power of each 1 MHz band from the band start to the band stop frequency, the carrier's band
// and the bands 1 MHz beside it, and each band two or more away tested against its limit (-20 dBm two
// bands away, -40 dBm further; 1 is a pass).
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BluetoothEnums;
using Agilent.SA.Measurements.BtModeStateFactory;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.IbemMeasurement {
    public class IbemMeasurement : GPSAMeasurement {
        public const int Markers = 12;
        private const double NoiseFloor = -90, BandWidth = 1e6, FirstChannel = 2402e6;

        public IbemMeasurement() {
            IDataDictionary d = DataDictionary;
            Enum(d, "MeasMethod", MeasureMethod.Standard);
            // The view choice, under its own name and the one the screen's views share.
            d[SAMParameterNameString.ViewSelect] = Enum(d, "ViewSelect", ViewSelect.RfSpectrum);
            Enum(d, "Geography", Geography.Others);
            Enum(d, "LMHChannel", LMHChannel.Low);
            // The Bluetooth mode's radio standard (the LMH channel menu reads it).
            Enum(d, "RadioMode", RadioStd.BASIC);
            // One trace: its detector is a single setting.
            Enum(d, "Detector", Detector.Normal);
            Bool(d, "Detector Auto", true);
            First(d, "GateControl", typeof(GateControl));
            Enum(d, "Resolution Bandwidth Shape", FilterType.Gaussian);
            Double(d, "ChannelNum", 0, 0, 78);
            ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel;
            ((IFrequencyParameter)d["Span"]).Value = 10e6;
            Freq(d, "InfoBw", 1e6, 1e3, 10e6);
            Freq(d, "DisplayCF", FirstChannel, 0, 6e9);
            Freq(d, "BandPowersStartFreq", FirstChannel - 5e6, 0, 6e9);
            Freq(d, "BandPowersStopFreq", FirstChannel + 5e6, 0, 6e9);
            Double(d, "Delta Freq", 0, -1e9, 1e9);
            Double(d, "Start Freq", FirstChannel - 5e6, 0, 6e9);
            Amp(d, "ReferenceLevel_RF", 0, -170, 30);
            Rel(d, "ScalePerDivision_RF", 10, 0.1, 20);
            Enum(d, "YRefPosition_RF", YRefPosition.Top);
            Enum(d, "YRefPosition", YRefPosition.Top);
            Amp(d, "YRefValue", 0, -170, 30);
            Bool(d, "YAutoScale_RF", false);
            Bool(d, "YAutoScale_FFT", false);
            Time(d, "XReferenceValue", 0, -1, 1);
            Time(d, "XScalePerDivision", 100e-6, 1e-9, 1);
            Enum(d, "XRefPosition_RfEnv", XRefPositionRfEnv.Left);
            Bool(d, "XAutoScale_RfEnv", true);
            Double(d, "SampleInterval", 1e-6, 1e-9, 1);
            Time(d, "BTModeAcqTime", 1e-3, 1e-6, 1);
            Time(d, "DisplayTime", 1e-3, 0, 1);
            Time(d, "GateViewStartTime", 0, 0, 1);
            Time(d, "GateViewSweepTime", 1e-3, 0, 1);
            Time(d, "GateReference", 0, 0, 1);
            Time(d, "CompensatedGateDelay", 1e-6, 0, 1);
            Time(d, "CompensatedGateLength", 1e-6, 0, 1);
            Time(d, "GateMinFast", 0, 0, 1);
            Int(d, "FftPoints", 1024, 64, 65536);
            Int(d, "CurrentBurst", 1, 1, 1000);
            Int(d, "SweepNum", 0, 0, int.MaxValue);
            Bool(d, "SweepPointsAuto", true);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "CoupleMarkers", false);
            Bool(d, "LimitTestState", true);
            Bool(d, "Calculate Climits Fail", false);
            Int(d, "MaxNumOfExceptions", 0, 0, int.MaxValue);
            Int(d, "TxRefIndex", 0, 0, 1000);
            Amp(d, "MaxTxRefPower", 0, -1000, 1000);
            Amp(d, "MaxNeg1MHzTxPower", 0, -1000, 1000);
            Amp(d, "MaxPos1MHzTxPower", 0, -1000, 1000);
            d["RfEnvelopeTrace"] = new SAListParameter<float>("RfEnvelopeTrace");
            d["SpectrumTrace"] = new SAListParameter<float>("SpectrumTrace");
            d["BandPowers"] = new SAListParameter<double>("BandPowers");
            d["BandPowersLimitTest"] = new SAListParameter<float>("BandPowersLimitTest");
            d["LimitBandPowers"] = new SAListParameter<float>("LimitBandPowers");
            d["MeasConfig"] = new MeasConfig { UseCFStep = true, SupportAmpcor = false };

            // Markers: state, type, trace, reference and position.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.Spectrum);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", Markers, FirstChannel, -1e12, 1e12);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", Markers, FirstChannel, -1e12, 1e12);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", Markers, 0, -1000, 1000);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", Markers, 0, 0, Markers);
            Int(d, "SelectedMarker", 1, 1, Markers);
            d[IbemNames.MarkerFunctionType] = new EnumParameterArray(IbemNames.MarkerFunctionType, Markers, typeof(EdbwMarkerFunction), EdbwMarkerFunction.FunctionOff);
            foreach (string band in new[] { IbemNames.MarkerBandSpan, IbemNames.MarkerBandLeft, IbemNames.MarkerBandRight })
                d[band] = new DoubleParameterArray(band, Markers, 0, 0, 1e12);
            MarkerData = CreateMarkerDataHandler(d);

            ((IDataObject)d["ChannelNum"]).AfterValueChanged += (s, e) => {
                ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel + BandWidth * Value("ChannelNum");
            };
            GpsaParameters.RememberPresets(d);
            Measure();
            foreach (string name in new[] { "Center Frequency", "Span", "InfoBw", "ReferenceLevel_RF", "Sweep Points", "Sweep Time", "GateView", "BandPowersStartFreq", "BandPowersStopFreq", "Resolution Band Width" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
        }

        public IbemMarkerDataHandler MarkerDataHandler { get { return MarkerData as IbemMarkerDataHandler; } }

        /// <summary>The markers' data: one handler (each follows the marker types it is made with).</summary>
        protected WlanIbspMeasurement.IbspMarkerDataHandler MarkerData { get; private set; }

        protected virtual WlanIbspMeasurement.IbspMarkerDataHandler CreateMarkerDataHandler(IDataDictionary d) {
            return new IbemMarkerDataHandler(d, ValueAt, Range) { WritesMarkerLevel = true, DeltaXRelative = true };
        }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public MeasConfig MeasConfig { get { return (MeasConfig)DataDictionary["MeasConfig"]; } }

        /// <summary>The gate view's time-domain trace.</summary>
        public ZeroSpanTraceHolder GateViewTraceHolder { get; } = new ZeroSpanTraceHolder();

        protected double Value(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private float[] Trace(int trace) {
            return ((SAListParameter<float>)DataDictionary[trace == (int)MarkerTrace.Envelope ? "RfEnvelopeTrace" : "SpectrumTrace"]).Value;
        }

        /// <summary>The x range of a trace: the envelope's samples at the sample interval (as its graph draws them), the spectrum's
        /// bin centres (from Start Freq, Delta Freq apart, as the RF spectrum draws them).</summary>
        protected Tuple<double, double> Range(int trace) {
            double start = Value("Start Freq"), delta = Value("Delta Freq");
            return trace == (int)MarkerTrace.Envelope ? Tuple.Create(0.0, Value("SampleInterval") * Math.Max(0, (Trace(trace) ?? new float[0]).Length - 1)) : Tuple.Create(start + delta / 2, start + delta * (Value("FftPoints") - 0.5));
        }

        protected double ValueAt(int trace, double x) {
            float[] t = Trace(trace);
            if (t == null || t.Length == 0) return NoiseFloor;
            Tuple<double, double> r = Range(trace);
            double span = r.Item2 - r.Item1;
            int i = span == 0 ? 0 : (int)Math.Round((x - r.Item1) / span * (t.Length - 1));
            return t[Math.Max(0, Math.Min(t.Length - 1, i))];
        }

        /// <summary>The carrier's level (dBm per RBW) at a frequency: a clean GFSK carrier's Gaussian spectrum, its 20 dB
        /// bandwidth the information bandwidth (its sigma bw / 2 sqrt(2 ln 100)), so its power stays in its channel.</summary>
        private double Level(double f, double carrier, double center, double bw) {
            double sigma = bw / (2 * Math.Sqrt(2 * Math.Log(100))), x = (f - center) / sigma;
            double level = carrier + 10 * Math.Log10(bw / (sigma * Math.Sqrt(2 * Math.PI))) - 10 * Math.Log10(Math.E) * x * x / 2;
            return 10 * Math.Log10(Math.Pow(10, level / 10) + Math.Pow(10, NoiseFloor / 10));
        }

        /// <summary>The power in a band of the given width at f0, from the carrier's spectrum.</summary>
        private double BandPower(double f0, double carrier, double center, double bw) {
            double sum = 0;
            const int steps = 100;
            for (int i = 0; i < steps; i++) sum += Math.Pow(10, Level(f0 - BandWidth / 2 + BandWidth * (i + 0.5) / steps, carrier, center, bw) / 10);
            return 10 * Math.Log10(sum / steps * BandWidth / Value("Resolution Band Width"));
        }

        /// <summary>The carrier's whole power (its envelope) stands 10 dB below the RF reference level: in the RBW, its
        /// share of the information bandwidth.</summary>
        protected double CarrierLevel(double bw) {
            return Value("ReferenceLevel_RF") - 10 - 10 * Math.Log10(Math.Max(1, bw / Value("Resolution Band Width")));
        }

        /// <summary>Computes the traces, band powers and limit tests from the present settings.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            int n = Math.Max(2, (int)Value("Sweep Points"));
            double center = Value("Center Frequency"), bw = Value("InfoBw");
            ((IFrequencyParameter)d["DisplayCF"]).Value = center;
            double carrier = CarrierLevel(bw);
            // The spectrum: ten bins a band across the bands, each point at its bin's centre.
            double bandStart = Value("BandPowersStartFreq");
            int bands = Math.Max(1, (int)Math.Round((Value("BandPowersStopFreq") - bandStart) / BandWidth));
            ((IDoubleParameter)d["Start Freq"]).Value = bandStart;
            ((IDoubleParameter)d["Delta Freq"]).Value = BandWidth / 10;
            ((IIntParameter)d["FftPoints"]).Value = 10 * bands;
            float[] spectrum = new float[10 * bands];
            for (int i = 0; i < spectrum.Length; i++) spectrum[i] = (float)Level(bandStart + (i + 0.5) * BandWidth / 10, carrier, center, bw);
            ((SAListParameter<float>)d["SpectrumTrace"]).Value = spectrum;

            // The envelope: the carrier's power during the burst (the middle 80% of the sweep), the noise floor outside it.
            double inBand = carrier + 10 * Math.Log10(bw / Value("Resolution Band Width"));
            ((SAListParameter<float>)d["RfEnvelopeTrace"]).Value = GateViewTraceHolder.HoldBurst(n, inBand, NoiseFloor, Value("GateViewSweepTime"));

            // The 1 MHz bands from the band start to the band stop frequency; the carrier's band is the reference.
            int reference = Math.Max(0, Math.Min(bands - 1, (int)Math.Floor((center - bandStart) / BandWidth)));
            double[] powers = new double[bands];
            float[] limits = new float[bands], tests = new float[bands];
            int exceptions = 0;
            for (int k = 0; k < bands; k++)
                powers[k] = BandPower(bandStart + (k + 0.5) * BandWidth, carrier, center, bw);
            for (int k = 0; k < bands; k++) {
                int away = Math.Abs(k - reference);
                limits[k] = away < 2 ? (float)powers[reference] : away == 2 ? -20f : -40f;
                tests[k] = away >= 2 && powers[k] > limits[k] ? 0 : 1;
                if (tests[k] == 0) exceptions++;
            }
            ((SAListParameter<double>)d["BandPowers"]).Value = powers;
            ((SAListParameter<float>)d["BandPowersLimitTest"]).Value = tests;
            ((SAListParameter<float>)d["LimitBandPowers"]).Value = limits;
            ((IIntParameter)d["TxRefIndex"]).Value = reference;
            ((IAmplitudeParameter)d["MaxTxRefPower"]).Value = powers[reference];
            ((IAmplitudeParameter)d["MaxNeg1MHzTxPower"]).Value = reference > 0 ? powers[reference - 1] : double.NaN;
            ((IAmplitudeParameter)d["MaxPos1MHzTxPower"]).Value = reference < bands - 1 ? powers[reference + 1] : double.NaN;
            ((IIntParameter)d["MaxNumOfExceptions"]).Value = exceptions;
            ((IBooleanParameter)d["Calculate Climits Fail"]).Value = exceptions > 0;
            ResultsUpdated = true;
        }
    }
}
