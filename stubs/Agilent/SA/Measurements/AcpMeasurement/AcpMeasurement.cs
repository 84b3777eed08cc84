// Stand-in for the host's Bluetooth adjacent channel power (ACP) measurement: the swept settings of the
// analyzer (GPSAMeasurement) and the ones the screen reads, and a result computed from them: a Bluetooth
// carrier of the information bandwidth on the chosen channel (2402 MHz + 1 MHz a channel), 10 dB below the
// RF reference level, over a noise floor; its spectrum across the span, its burst envelope, the power of
// each 1 MHz channel across the span, the carrier's channel and the channels 1 MHz beside it, and each
// channel two away tested against the near limit, three or more away against the far limit (1 is a pass).
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BluetoothEnums;
using Agilent.SA.Measurements.BtModeStateFactory;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.Types;
using Keysight.SA.Data;
using AcpNames = Agilent.SA.Measurements.AcpMeasurement.Constants.Names;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.AcpMeasurement {
    public class AcpMeasurement : GPSAMeasurement {
        public const int Markers = 12;
        private const double NoiseFloor = -90, ChannelWidth = 1e6, FirstChannel = 2402e6;

        public AcpMeasurement() {
            IDataDictionary d = DataDictionary;
            Enum(d, "MeasMethod", MeasureMethod.Rf);
            // The view choice, under its own name and the one the screen's views share.
            d[SAMParameterNameString.ViewSelect] = Enum(d, "ViewSelect", ViewSelect.Spectrum);
            Enum(d, "Geography", Geography.BR_EDR);
            Enum(d, "LMHChannel", LMHChannel.Low);
            Enum(d, "Resolution BW Shape", FilterType.Gaussian);
            Enum(d, "GateMethod", GateMethod.LO);
            // The screen's one detector (the trace menu reads it, not the swept analyzer's per-trace ones) and its radio standard.
            Enum(d, "Detector", Detector.Normal);
            Bool(d, "Detector Auto", true);
            Enum(d, "RadioMode", RadioStd.BASIC);
            Double(d, "ChannelNum", 39, 0, 78);
            ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel + 39 * ChannelWidth;
            // The band's 79 channels, so that the middle one of the 1 MHz channels laid from the span's start is the carrier's.
            ((IFrequencyParameter)d["Span"]).Value = 79 * ChannelWidth;
            Freq(d, "InfoBw", 1e6, 1e3, 10e6);
            Freq(d, "DisplayCF", FirstChannel, 0, 6e9);
            Freq(d, "BandPowersStartFreq", FirstChannel, 0, 6e9);
            Freq(d, "BandPowersStopFreq", FirstChannel, 0, 6e9);
            Double(d, "Delta Freq", 0, -1e9, 1e9);
            Double(d, "Start Freq", FirstChannel, 0, 6e9);
            Amp(d, "ReferenceLevel_RF", 0, -170, 30);
            Rel(d, "ScalePerDivision_RF", 10, 0.1, 20);
            Enum(d, "YRefPosition_RF", YRefPosition.Top);
            Enum(d, "YRefPosition", YRefPosition.Top);
            Bool(d, "YAutoScale_RF", false);
            Bool(d, "YAutoScale_FFT", false);
            Time(d, "XReferenceValue", 0, -1, 1);
            Time(d, "XScalePerDivision", 100e-6, 1e-9, 1);
            Enum(d, "XRefPosition_RfEnv", IbemMeasurement.XRefPositionRfEnv.Left);
            Bool(d, "XAutoScale_RfEnv", true);
            Double(d, "SampleInterval", 1e-6, 1e-9, 1);
            Time(d, "BTModeAcqTime", 1e-3, 1e-6, 1);
            Time(d, "DisplayTime", 1e-3, 0, 1);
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
            Amp(d, "NearLimit", -20, -200, 100);
            Amp(d, "FarLimit", -40, -200, 100);
            Rel(d, "RelativeLimit", 0, -200, 200);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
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

            // Markers: state, type, trace, reference and position, and the band function of each.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", Markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.NormalMarker);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.Spectrum);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", Markers, FirstChannel, -1e12, 1e12);
            d["MarkerAbsX"] = new DoubleParameterArray("MarkerAbsX", Markers, FirstChannel, -1e12, 1e12);
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", Markers, 0, -1000, 1000);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", Markers, 0, 0, Markers);
            Int(d, "SelectedMarker", 1, 1, Markers);
            d[AcpNames.MarkerFunctionType] = new EnumParameterArray(AcpNames.MarkerFunctionType, Markers, typeof(InstInterfaces.MarkerFunctionType), InstInterfaces.MarkerFunctionType.MarkerFctOff);
            foreach (string band in new[] { AcpNames.MarkerBandSpan, AcpNames.MarkerBandLeft, AcpNames.MarkerBandRight })
                d[band] = new DoubleParameterArray(band, Markers, 0, 0, 1e12);
            MarkerDataHandler = new AcpMarkerDataHandler(d, ValueAt, Range) { DeltaXRelative = true };
            for (int i = 0; i < Markers; i++) {
                int marker = i;
                ((IParameterArray)d["MarkerTypeEnum"])[i].AfterValueChanged += (s, e) => OnMarkerTypeChanged(marker);
                ((IParameterArray)d["MarkerXValue"])[i].AfterValueChanged += (s, e) => ReadMarkers();
                ((IParameterArray)d["MarkerState"])[i].AfterValueChanged += (s, e) => ReadMarkers();
            }

            ((IDataObject)d["ChannelNum"]).AfterValueChanged += (s, e) => {
                ((IFrequencyParameter)d["Center Frequency"]).Value = FirstChannel + ChannelWidth * Value("ChannelNum");
            };
            GpsaParameters.RememberPresets(d);
            Measure();
            foreach (string name in new[] { "Center Frequency", "Span", "InfoBw", "ReferenceLevel_RF", "Sweep Points", "Sweep Time", "GateView", "NearLimit", "FarLimit" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
        }

        public AcpMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public MeasConfig MeasConfig { get { return (MeasConfig)DataDictionary["MeasConfig"]; } }

        /// <summary>The gate view's time-domain trace.</summary>
        public ZeroSpanTraceHolder GateViewTraceHolder { get; } = new ZeroSpanTraceHolder();

        private double Value(string name) { return Convert.ToDouble(((IDataObject)DataDictionary[name]).Value); }

        private float[] Trace(int trace) {
            return ((SAListParameter<float>)DataDictionary[trace == (int)MarkerTrace.Envelope ? "RfEnvelopeTrace" : "SpectrumTrace"]).Value;
        }

        /// <summary>The x range of a trace: the display time of the envelope, the span around the centre frequency of the spectrum.</summary>
        private Tuple<double, double> Range(int trace) {
            double center = Value("Center Frequency"), span = Value("Span");
            return trace == (int)MarkerTrace.Envelope ? Tuple.Create(0.0, Value("DisplayTime")) : Tuple.Create(center - span / 2, center + span / 2);
        }

        private double ValueAt(int trace, double x) {
            float[] t = Trace(trace);
            if (t == null || t.Length == 0) return NoiseFloor;
            Tuple<double, double> r = Range(trace);
            double span = r.Item2 - r.Item1;
            int i = span == 0 ? 0 : (int)Math.Round((x - r.Item1) / span * (t.Length - 1));
            return t[Math.Max(0, Math.Min(t.Length - 1, i))];
        }

        /// <summary>The carrier's level (dBm per RBW) at a frequency: flat across the information bandwidth, falling 30 dB a bandwidth outside it.</summary>
        private double Level(double f, double carrier, double center, double bw) {
            double outside = Math.Max(0, Math.Abs(f - center) - bw / 2);
            double level = carrier - 30 * outside / bw;
            return 10 * Math.Log10(Math.Pow(10, level / 10) + Math.Pow(10, NoiseFloor / 10));
        }

        /// <summary>The power in the 1 MHz channel at f0, from the carrier's spectrum.</summary>
        private double ChannelPower(double f0, double carrier, double center, double bw) {
            double sum = 0;
            const int steps = 100;
            for (int i = 0; i < steps; i++) sum += Math.Pow(10, Level(f0 - ChannelWidth / 2 + ChannelWidth * (i + 0.5) / steps, carrier, center, bw) / 10);
            return 10 * Math.Log10(sum / steps * ChannelWidth / Value("Resolution Band Width"));
        }

        /// <summary>Computes the traces, channel powers and limit tests from the present settings.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            int n = Math.Max(2, (int)Value("Sweep Points"));
            double center = Value("Center Frequency"), span = Value("Span"), bw = Value("InfoBw");
            double start = center - span / 2, stop = center + span / 2;
            ((IDoubleParameter)d["Start Freq"]).Value = start;
            ((IFrequencyParameter)d["DisplayCF"]).Value = center;
            double carrier = Value("ReferenceLevel_RF") - 10;
            float[] spectrum = new float[n];
            for (int i = 0; i < n; i++) spectrum[i] = (float)Level(start + (stop - start) * i / (n - 1), carrier, center, bw);
            ((SAListParameter<float>)d["SpectrumTrace"]).Value = spectrum;

            // The envelope: the carrier's power during the burst (the middle 80% of the display time), the noise floor outside it.
            double inBand = carrier + 10 * Math.Log10(bw / Value("Resolution Band Width"));
            ((SAListParameter<float>)d["RfEnvelopeTrace"]).Value = GateViewTraceHolder.HoldBurst(n, inBand, NoiseFloor, Value("GateViewSweepTime"));

            // The 1 MHz channels across the span; the carrier's channel is the reference.
            ((IFrequencyParameter)d["BandPowersStartFreq"]).Value = start;
            ((IFrequencyParameter)d["BandPowersStopFreq"]).Value = stop;
            int channels = Math.Max(1, (int)((stop - start) / ChannelWidth));
            int reference = Math.Max(0, Math.Min(channels - 1, (int)Math.Floor((center - start) / ChannelWidth)));
            double[] powers = new double[channels];
            float[] limits = new float[channels], tests = new float[channels];
            int exceptions = 0;
            for (int k = 0; k < channels; k++)
                powers[k] = ChannelPower(start + (k + 0.5) * ChannelWidth, carrier, center, bw);
            for (int k = 0; k < channels; k++) {
                int away = Math.Abs(k - reference);
                limits[k] = (float)(away < 2 ? powers[reference] : away == 2 ? Value("NearLimit") : Value("FarLimit"));
                bool pass = away < 2 || powers[k] <= limits[k];
                tests[k] = pass ? 1 : 0;
                if (!pass) exceptions++;
            }
            ((SAListParameter<double>)d["BandPowers"]).Value = powers;
            ((SAListParameter<float>)d["BandPowersLimitTest"]).Value = tests;
            ((SAListParameter<float>)d["LimitBandPowers"]).Value = limits;
            ((IIntParameter)d["TxRefIndex"]).Value = reference;
            ((IAmplitudeParameter)d["MaxTxRefPower"]).Value = powers[reference];
            ((IAmplitudeParameter)d["MaxNeg1MHzTxPower"]).Value = reference > 0 ? powers[reference - 1] : double.NaN;
            ((IAmplitudeParameter)d["MaxPos1MHzTxPower"]).Value = reference < channels - 1 ? powers[reference + 1] : double.NaN;
            ((IIntParameter)d["MaxNumOfExceptions"]).Value = exceptions;
            ((IBooleanParameter)d["Calculate Climits Fail"]).Value = exceptions > 0;
            ReadMarkers();
            ResultsUpdated = true;
        }

        /// <summary>A marker given a type is on (Off turns it off); one made delta puts its reference marker, turned on,
        /// where it stands.</summary>
        private void OnMarkerTypeChanged(int marker) {
            IDataDictionary d = DataDictionary;
            // The marker panel's Normal and Delta are the graphs' normal and delta markers (the readout's unit follows them).
            if (!PanelMarkerType.Take(d, marker)) return;
            MarkerDepInfos.MarkerType type = MarkerDataHandler.GetMarkerType(marker);
            ((IBooleanParameterArray)d["MarkerState"])[marker].Value = !Equals(((IParameterArray)d["MarkerTypeEnum"])[marker].Value, MarkerDepInfos.MarkerType.Off);
            int reference = MarkerDataHandler.GetMarkerReference(marker);
            if (type == MarkerDepInfos.MarkerType.DeltaMarker && reference != marker)
                PanelMarkerType.PlaceReference(d, marker, reference, MarkerDataHandler.GetMarkerAbsXPosition(marker));
            ReadMarkers();
        }

        /// <summary>Each marker's Y: its trace's level at its X, a delta marker's less its reference's level.</summary>
        private void ReadMarkers() {
            IDataDictionary d = DataDictionary;
            IDoubleParameterArray ys = (IDoubleParameterArray)d["MarkerYValue"];
            for (int i = 0; i < Markers; i++) {
                double y = MarkerDataHandler.GetMarkerAbsYPosition(i);
                if (MarkerDataHandler.GetMarkerType(i) == MarkerDepInfos.MarkerType.DeltaMarker)
                    y -= MarkerDataHandler.GetMarkerAbsYPosition(MarkerDataHandler.GetMarkerReference(i));
                ys[i].Value = y;
                ((IDoubleParameterArray)d["MarkerAbsX"])[i].Value = MarkerDataHandler.GetMarkerAbsXPosition(i);
            }
        }
    }
}
