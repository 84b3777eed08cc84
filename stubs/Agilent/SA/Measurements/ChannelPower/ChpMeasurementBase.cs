// Stand-in for the host's base of the channel power family (channel power, occupied bandwidth):
// a swept measurement whose spectrum trace comes from the swept engine across the set span, with
// the result trace array, trace holders and lock that the views read. The channel power, ACP, OBW
// and SEM measurements put a carrier at the center into the engine (Carrier). Each change of a setting
// sweeps again and recomputes the results from the new trace.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ChannelPower {
    public class ChpMeasurementBase : GPSAMeasurement {
        private readonly object _syncRoot = new object();
        private readonly List<IDataObject> _settings = new List<IDataObject>();
        private bool _computing;
        private readonly double _carrierBw;

        public ChpMeasurementBase(MeasMode mode, double span, double integBw) {
            IDataDictionary d = DataDictionary;
            _carrierBw = integBw;
            GpsaParameters.Put(d, new EnumParameter<MeasMode>("MeasMode", mode));
            ((IFrequencyParameter)d["Center Frequency"]).Value = 1e9;
            ((IFrequencyParameter)d["Span"]).Value = span;
            GpsaParameters.Freq(d, "Integ BW", integBw, 100, 2e9);
            GpsaParameters.Put(d, new EnumParameter<Agilent.SA.Types.PowerSpectralDensityUnit>("PSD Unit", Agilent.SA.Types.PowerSpectralDensityUnit.PerMHz));
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Bool(d, "GateView", false);
            GpsaParameters.Bool(d, "Limit State", false);
            GpsaParameters.Bool(d, "PassFailStatus", true);
            GpsaParameters.Bool(d, "Black PassFail", false);
            GpsaParameters.Bool(d, "ResultDataReady", false);
            GpsaParameters.Bool(d, "BarGraphOnOff", true);
            GpsaParameters.Bool(d, "PSD Limit Fail", false);
            GpsaParameters.Bool(d, "Power Limit Fail", false);
            // The results read in dBm (the density's bandwidth is the PSD Unit's, which the screens write after it).
            GpsaParameters.Double(d, "ChannelPowerResult", double.NaN, double.MinValue, double.MaxValue).Unit = "dBm";
            GpsaParameters.Double(d, "PowerSpecralDensityResult", double.NaN, double.MinValue, double.MaxValue).Unit = "dBm";
            GpsaParameters.Time(d, "GateViewSweepTime", 0.001, 1e-6, 6000);
            GpsaParameters.Time(d, "GateViewStartTime", 0, -1, 6000);
            // The common measurement bar of these screens names free run FreeRun.
            ((IDataObject)d["TriggerSource"]).Value = Agilent.SA.Types.TriggerSource.FreeRun;
            GpsaParameters.Enum(d, Names.RadioStandard, Agilent.SA.Types.RadioStandard.None);
            // The channel power screens read the swept bandwidths under their own names: the same parameters.
            d["Resolution Bandwidth Auto"] = d["RbwMode"];
            d["Video Bandwidth"] = d["Video Band Width"];
            d["Video Bandwidth Auto"] = d["VbwMode"];
            GpsaParameters.Enum(d, "Resolution Bandwidth Shape", FilterType.Normal);
            GpsaParameters.Enum(d, "YRefPosition", YRefPosition.Top);
            GpsaParameters.Enum(d, "MeasSweepTypeUI", Agilent.SA.Types.AcquisitionTech.Swept);
            foreach (string gate in new[] { "GateReference", "CompensatedGateDelay", "CompensatedGateLength", "GateMinFast" })
                GpsaParameters.Time(d, gate, gate == "CompensatedGateLength" ? 1e-3 : 0, 0, 100);
            // The screen's own settings: span coupling, mask line, limits, RRC weighting, averaging,
            // and the one trace's type and detector.
            GpsaParameters.Bool(d, "ChpSpanAutoMan", true);
            GpsaParameters.Bool(d, "MaskLineState", false);
            GpsaParameters.Amp(d, "Power Limit", 0, -200, 100);
            GpsaParameters.Bool(d, "Power Limit State", false);
            GpsaParameters.Amp(d, "PSD Limit", -50, -200, 100);
            GpsaParameters.Bool(d, "PSD Limit State", false);
            GpsaParameters.Double(d, "RRC Filter Alpha", 0.22, 0.01, 1);
            GpsaParameters.Freq(d, "RRC Filter BW", 3.84e6, 1e3, 2e9);
            GpsaParameters.Bool(d, "RRC Filter State", false);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
            GpsaParameters.Bool(d, "m_isPausing", false);
            GpsaParameters.Enum(d, "Trace Type", Agilent.SA.Types.TraceType.ClearWrite);
            GpsaParameters.Enum(d, "Detector", Agilent.SA.Types.Detector.Normal);
            GpsaParameters.Bool(d, "Detector Auto", true);
            // Markers of the channel power screens: state, trace (from 1), x value and point, y value.
            d["MarkerState"] = new BooleanParameterArray("MarkerState", 12, false);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", 12, typeof(ChpMarkerTrace3), ChpMarkerTrace3.RFSpectrum);
            d["MarkerXValue"] = new FrequencyParameterArray("MarkerXValue", 12, 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", 12, 0, 0, 100000);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", 12, 0, -1000, 1000);
            // What the marker panel sets: each marker's type, the marker a delta marker is taken from (the next one), coupling.
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", 12, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            IntParameterArray references = new IntParameterArray("ReferenceTo", 12, 2, 1, 12);
            for (int i = 0; i < 12; i++) references[i].Value = i == 11 ? 1 : i + 2;
            d["ReferenceTo"] = references;
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            d["ResultTraceArray"] = new SAListParameterArray<float>("ResultTraceArray", 1);
            d["GateViewTrace"] = new SAListParameter<float>("GateViewTrace");
            d["GateSyncTrace"] = new SAListParameter<float>("GateSyncTrace");
            ResultTraceHolder = new TraceHolder();
            ZeroSpanTraceHolder = new ZeroSpanTraceHolder();
        }

        public object SyncRoot { get { return _syncRoot; } }
        public TraceHolder ResultTraceHolder { get; private set; }
        public ZeroSpanTraceHolder ZeroSpanTraceHolder { get; private set; }
        public ChpMarkerDataHandler MarkerHandler { get; protected set; }

        /// <summary>The input's level (dBm in the RBW) at frequency f: the carrier, which a measurement puts into its engine (Engine.Signal).</summary>
        protected virtual double Carrier(double f) {
            return CarrierLevel(f, ((IFrequencyParameter)DataDictionary["Center Frequency"]).Value, _carrierBw);
        }

        /// <summary>The level (dBm in the RBW) at f of a carrier 10 dB below the reference level, flat over bw around center
        /// (the standard's channel bandwidth, the integration bandwidth the measurement starts with) and falling 30 dB a tenth of bw outside it.</summary>
        protected double CarrierLevel(double f, double center, double bw) {
            double rbw = ((IFrequencyParameter)DataDictionary["Resolution Band Width"]).Value;
            double outside = Math.Max(0, Math.Abs(f - center) - bw / 2);
            return ((IDoubleParameter)DataDictionary["ReferenceLevel"]).Value - 10 + 10 * Math.Log10(rbw / bw) - 300 * outside / bw;
        }

        /// <summary>The level (dBm in the RBW) at f of a multi-carrier setup: each carrier that is on, at its frequency across its bandwidth.</summary>
        protected double CarriersLevel(double f, Agilent.SA.Measurements.Interfaces.MultiCarrier.ICommonParametersAdapter carriers) {
            double sum = 0;
            for (int i = 0; i < carriers.NumOfCarriers.Value; i++)
                if (carriers.CarrierState(i)) sum += Math.Pow(10, CarrierLevel(f, carriers.CarrierFreq(i), carriers.CarrierBW(i)) / 10);
            return sum > 0 ? 10 * Math.Log10(sum) : -200;
        }

        /// <summary>Subscribes to every setting so each change sweeps again; call last in a constructor.</summary>
        protected void Start() {
            IDataDictionary d = DataDictionary;
            MarkerHandler = CreateMarkerHandler();
            foreach (string name in new List<string>(((DataDictionary)d).Names)) {
                IParameter p = d[name] as IParameter;
                if (p == null || IsResult(name) || (MarkerHandler != null && IsMarker(name))) continue;
                p.AfterValueChanged += (s, e) => Compute();
                _settings.Add(p);
            }
            RememberPresets();
            Compute();
        }

        /// <summary>The markers' data: the channel power graph calls a normal marker Discrete and a delta marker Delta.</summary>
        protected virtual ChpMarkerDataHandler CreateMarkerHandler() {
            return new ChpMarkerDataHandler(this, MarkerDepInfos.MarkerType.Discrete, MarkerDepInfos.MarkerType.Delta);
        }

        /// <summary>A marker setting: a marker moved or turned on reads the trace that is there and sweeps nothing again.</summary>
        private static bool IsMarker(string name) {
            return name.StartsWith("Marker", StringComparison.Ordinal) || name == "SelectedMarker" || name == "ReferenceTo";
        }

        protected virtual bool IsResult(string name) {
            return name.EndsWith("Result", StringComparison.Ordinal) || name.EndsWith("Fail", StringComparison.Ordinal)
                || name == "ResultDataReady" || name == "PassFailStatus" || name == "Average Counter" || name.EndsWith("Trace", StringComparison.Ordinal);
        }

        private void RememberPresets() {
            GpsaParameters.RememberPresets(DataDictionary);
        }

        /// <summary>Sweeps the spectrum from the settings and computes the results from its trace.</summary>
        public void Compute() {
            if (_computing) return;
            _computing = true;
            try {
                lock (_syncRoot) {
                    Engine.Sweep();
                    Agilent.SA.Spectrum.SpectrumTrace trace = Engine.Traces[0];
                    double[] data = trace.Data;
                    float[] values = new float[data.Length];
                    for (int i = 0; i < data.Length; i++) values[i] = (float)data[i];
                    IDataDictionary d = DataDictionary;
                    ResultTraceHolder.NumberOfPoints = data.Length;
                    ResultTraceHolder.ValidNumberOfPoints = data.Length;
                    ResultTraceHolder.StartFrequency = ((IFrequencyParameter)d["Start Frequency"]).Value;
                    ResultTraceHolder.Span = ((IFrequencyParameter)d["Span"]).Value;
                    ((SAListParameterArray<float>)d["ResultTraceArray"])[0].Value = values;
                    ComputeResults(data, ResultTraceHolder.StartFrequency, ResultTraceHolder.Span);
                    MarkerHandler?.Refresh();
                    // The gate view's time trace: a burst at the level seen at the center frequency, the span's lowest level outside it.
                    double floor = double.MaxValue;
                    foreach (double v in data) floor = Math.Min(floor, v);
                    ((SAListParameter<float>)d["GateViewTrace"]).Value = ZeroSpanTraceHolder.HoldBurst(data.Length,
                        data[(data.Length - 1) / 2], floor, ((ITimeParameter)d["GateViewSweepTime"]).Value);
                    ((IBooleanParameter)d["ResultDataReady"]).Value = true;
                }
            } finally {
                _computing = false;
            }
        }

        /// <summary>The results of this measurement from the swept trace (dBm a point, from start across span).</summary>
        protected virtual void ComputeResults(double[] dbm, double start, double span) {
            IDataDictionary d = DataDictionary;
            double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            double integ = ((IFrequencyParameter)d["Integ BW"]).Value;
            double power = BandPower(dbm, start, span, center - integ / 2, center + integ / 2);
            ((IDoubleParameter)d["ChannelPowerResult"]).Value = power;
            ((IDoubleParameter)d["PowerSpecralDensityResult"]).Value = Psd(power, integ);
        }

        /// <summary>The density (dBm per Hz, or per MHz as the PSD Unit says) of a power (dBm) spread over bw (Hz).</summary>
        protected double Psd(double power, double bw) {
            bool perHz = (Agilent.SA.Types.PowerSpectralDensityUnit)((IDataObject)DataDictionary["PSD Unit"]).Value == Agilent.SA.Types.PowerSpectralDensityUnit.PerHz;
            return power - 10 * Math.Log10(bw) + (perHz ? 0 : 60);
        }

        /// <summary>
        /// The power (dBm) in lo..hi: each point's power, taken as spread over the resolution
        /// bandwidth, summed over the points' spacing.
        /// </summary>
        protected double BandPower(double[] dbm, double start, double span, double lo, double hi) {
            int n = dbm.Length;
            if (n < 2 || span <= 0) return n == 0 ? double.NaN : dbm[0];
            double rbw = ((IFrequencyParameter)DataDictionary["Resolution Band Width"]).Value;
            double step = span / (n - 1), sum = 0;
            for (int i = 0; i < n; i++) {
                double f = start + step * i;
                if (f < lo || f > hi) continue;
                sum += Math.Pow(10, dbm[i] / 10) * step / rbw;
            }
            return sum > 0 ? 10 * Math.Log10(sum) : -200;
        }
    }
}
