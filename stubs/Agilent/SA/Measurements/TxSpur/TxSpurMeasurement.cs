// Stand-in for the host's GSM/EDGE transmit band spur measurement: the swept front end's settings, the
// GSM settings its bar shows, the spur setup of four segments of the transmit band beside the carrier
// (lowest, lower adjacent, upper adjacent, highest) and results computed from them: the carrier of
// -10 dBm at the center frequency, its skirt falling 20 dB a decade of offset down to the noise floor
// of the segment's RBW and the attenuation; each segment's spectrum and limit line (absolute, or
// relative to the carrier), its worst spur against the limit and the carrier, and pass or fail.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxSpur {
    public class TxSpurMeasurement : SweptMeasurementBase {
        public const int MarkerCount = 12;
        public const int Points = 1001;
        public const int Segments = 4;
        /// <summary>Power of the stand-in's carrier at the input, in dBm.</summary>
        public const double CarrierPower = -10;

        private readonly object _syncRoot = new object();
        private readonly SAListParameterArray<double> _traces = new SAListParameterArray<double>("ResultTraceArray", 4 + 2 * Segments);

        public TxSpurMeasurement() : this(MeasFormat.Gsm) {
        }

        public TxSpurMeasurement(MeasFormat format) : base("TxSpur") {
            Format = format;
            IDataDictionary d = DataDictionary;
            GpsaParameters.Int(d, "ARFCN", 1, 0, 1023);
            GpsaParameters.Enum(d, "RadioBand", GsmRadioBand.Pgsm);
            GpsaParameters.Enum(d, "BTSType", GsmBtsType.Bts);
            GpsaParameters.Enum(d, "BurstType", GsmBurstType.Normal);
            GpsaParameters.Int(d, "TSC", 0, 0, 7);
            GpsaParameters.Bool(d, "TSCStateAutoDet", true);
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Bool(d, "m_isPausing", false);
            GpsaParameters.Enum(d, "ViewSelection", ViewSelect.LowAdj);
            GpsaParameters.Enum(d, "SetupAverageType", AverageType.PowerAverageRms);
            GpsaParameters.Enum(d, "SetupTraceAvgType", TraceAvgType.Auto);
            GpsaParameters.Enum(d, "SetupMeasType", MeasType.Examine);
            GpsaParameters.Enum(d, "SetupLimitValueType", LimitValueType.dBm);
            GpsaParameters.Double(d, "SetupLimitValue", -36, -200, 100);
            GpsaParameters.Bool(d, "IFGain", false);
            GpsaParameters.Bool(d, "IFGainAuto", true);
            GpsaParameters.Amp(d, "YRefLevel", 0, -250, 250);
            GpsaParameters.Rel(d, "YScalePerDiv", 10, 0.1, 20);
            GpsaParameters.Enum(d, "YRefPosition", YRefPosition.Top);
            GpsaParameters.Bool(d, "YAutoScale", true);
            GpsaParameters.Bool(d, "Detector Auto", true);
            GpsaParameters.Bool(d, "ResPassFail", true);
            GpsaParameters.Double(d, "ResMeanPower", double.NaN, -1000, 1000);
            d["ResWorstSpurFreqOffset"] = new SAListParameter<double>("ResWorstSpurFreqOffset");
            d["ResWorstSpurDeltaLimit"] = new SAListParameter<double>("ResWorstSpurDeltaLimit");
            d["ResWorstSpurDeltaCarrier"] = new SAListParameter<double>("ResWorstSpurDeltaCarrier");
            d["ResultTraceArray"] = _traces;
            // The segments, lowest to highest: offsets from the carrier, and the RBW, VBW and sweep time of each.
            List(d, "SetupSpurStartFreqList", -20e6, -6e6, 1.8e6, 6e6);
            List(d, "SetupSpurStopFreqList", -6e6, -1.8e6, 6e6, 20e6);
            List(d, "SetupSpurRbwList", 100e3, 30e3, 30e3, 100e3);
            List(d, "SetupSpurVbwList", 300e3, 100e3, 100e3, 300e3);
            List(d, "SetupSpurSweepTimeList", 0.1, 0.1, 0.1, 0.1);
            // Which segments are measured (all of them at preset).
            ListParameter regions = new ListParameter("SetupSpurRegionState", typeof(bool), null);
            for (int s = 0; s < Segments; s++) regions.Value.Add(true);
            d[regions.Name] = regions;
            // Markers on the shown segment's spectrum (0) or limit line (1): x the offset from the carrier in Hz.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerXValue"] = new FrequencyParameterArray("MarkerXValue", MarkerCount, 0, -1e12, 1e12);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, Points);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTraces), MarkerTraces.spectrum);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MarkerCount, 1, 1, MarkerCount);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MarkerCount);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            MarkerDataHandler = new TxSpurMarkerDataHandler(MarkerCount, d);
            MarkerDataHandler.Attach(this);
            RememberPresets();
            Follow((s, e) => Compute(), "Center Frequency", "Mechanical Atten", "SetupLimitValue", "SetupLimitValueType", "ViewSelection");
            Compute();
        }

        public MeasFormat Format { get; private set; }
        public object SyncRoot { get { return _syncRoot; } }
        /// <summary>Set when new results are there to draw; the view clears it.</summary>
        public bool ResultsUpdated { get; set; }
        public TxSpurMarkerDataHandler MarkerDataHandler { get; private set; }

        private static void List(IDataDictionary d, string name, params double[] values) {
            ListParameter list = new ListParameter(name, typeof(double), null);
            foreach (double v in values) list.Value.Add(v);
            d[name] = list;
        }

        private double Setup(string list, int segment) {
            return (double)((IListParameter)DataDictionary[list]).Value[segment];
        }

        /// <summary>The level at offset (Hz) from the carrier seen with the given RBW: the carrier's skirt above the noise floor.</summary>
        public double Level(double offset, double rbw) {
            double atten = Number("Mechanical Atten");
            double floor = -174 + 10 * Math.Log10(rbw) + 10 + atten;
            double skirt = CarrierPower - 40 - 20 * Math.Log10(Math.Max(Math.Abs(offset), 200e3) / 200e3);
            return 10 * Math.Log10(Math.Pow(10, floor / 10) + Math.Pow(10, skirt / 10));
        }

        /// <summary>The limit in dBm: the set value, or the set value relative to the carrier.</summary>
        public double Limit() {
            double value = Number("SetupLimitValue");
            return (LimitValueType)((IEnumParameter)DataDictionary["SetupLimitValueType"]).Value == LimitValueType.dBc ? CarrierPower + value : value;
        }

        /// <summary>Restore Meas Defaults, then the results of the preset settings.</summary>
        public override void Preset() {
            base.Preset();
            Compute();
        }

        /// <summary>Restarts the measurement with the present settings.</summary>
        public void AbortAndRestart() {
            Compute();
        }

        public void Compute() {
            double limit = Limit();
            double[] offsets = new double[Segments], deltaLimit = new double[Segments], deltaCarrier = new double[Segments];
            bool pass = true;
            lock (_syncRoot) {
                for (int s = 0; s < Segments; s++) {
                    double start = Setup("SetupSpurStartFreqList", s), stop = Setup("SetupSpurStopFreqList", s), rbw = Setup("SetupSpurRbwList", s);
                    double[] spectrum = new double[Points], limits = new double[Points];
                    int worst = 0;
                    for (int i = 0; i < Points; i++) {
                        spectrum[i] = Level(start + (stop - start) * i / (Points - 1), rbw);
                        limits[i] = limit;
                        if (spectrum[i] - limits[i] > spectrum[worst] - limits[worst]) worst = i;
                    }
                    _traces[4 + 2 * s].Value = new SAListValue<double>(spectrum);
                    _traces[5 + 2 * s].Value = new SAListValue<double>(limits);
                    offsets[s] = start + (stop - start) * worst / (Points - 1);
                    deltaLimit[s] = spectrum[worst] - limit;
                    deltaCarrier[s] = spectrum[worst] - CarrierPower;
                    pass &= !(bool)((IListParameter)DataDictionary["SetupSpurRegionState"]).Value[s] || deltaLimit[s] < 0;
                }
                ((SAListParameter<double>)DataDictionary["ResWorstSpurFreqOffset"]).Value = new SAListValue<double>(offsets);
                ((SAListParameter<double>)DataDictionary["ResWorstSpurDeltaLimit"]).Value = new SAListValue<double>(deltaLimit);
                ((SAListParameter<double>)DataDictionary["ResWorstSpurDeltaCarrier"]).Value = new SAListValue<double>(deltaCarrier);
                ((IDoubleParameter)DataDictionary["ResMeanPower"]).Value = CarrierPower;
                ((IBooleanParameter)DataDictionary["ResPassFail"]).Value = pass;
                // Start and stop of the shown segment as offsets from the carrier, as its graph's axis, for the markers.
                ShownStart = Setup("SetupSpurStartFreqList", ShownSegment);
                ShownStop = Setup("SetupSpurStopFreqList", ShownSegment);
                ResultsUpdated = true;
            }
        }

        public int ShownSegment { get { return (int)((IEnumParameter)DataDictionary["ViewSelection"]).Value; } }
        public double ShownStart { get; private set; }
        public double ShownStop { get; private set; }

        /// <summary>The shown segment's trace (spectrum or limit line).</summary>
        public double[] ShownTrace(MarkerTraces trace) {
            return _traces[4 + 2 * ShownSegment + (int)trace].Value.ToArray();
        }
    }
}
