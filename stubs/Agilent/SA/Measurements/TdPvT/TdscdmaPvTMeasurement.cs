// Stand-in for the host's TD-SCDMA transmit power vs time measurement: its data dictionary (every
// name the TD-SCDMA power vs time presentation reads), and a result computed from its own
// settings: an RF envelope over the analysis time (a burst between the burst start and stop
// times at 20 dB below the reference level, ramps between the ramp times, the off power at the
// noise floor), the hold and limit mask traces, the burst's powers and times and the slot table.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.TdPvT {
    public enum IFFilterType { Gaussian, Flattop }

    public class TdscdmaPvTMeasurement : MeasurementBase {
        public const int MarkerCount = 12;
        private const double OffPower = -100;
        private readonly object _syncRoot = new object();
        private readonly MarkerDataHandlerTimeDomain _markers;

        public TdscdmaPvTMeasurement() : this("TdscdmaPvT") {
        }

        /// <summary>A power vs time measurement of another standard under its own name, on the same burst model.</summary>
        protected TdscdmaPvTMeasurement(string measurementName) : base(measurementName) {
            IDataDictionary d = DataDictionary;
            Freq(d, "Center Frequency", 2.01e9, 10e6, 6e9);
            Time(d, "Start Frequency", 0, 0, 10e-3);
            Time(d, "Stop Frequency", 5e-3, 0, 10e-3);
            Time(d, "PVT_SampleInterval", 1e-6, 1e-8, 1e-4);
            Int(d, "PVT_ActualAcqPoints", 5000, 1, 1000000);
            Freq(d, "PVT_InfoBw", 1.28e6, 1e3, 40e6);
            Enum(d, "PVT_IFFilterType", IFFilterType.Gaussian);
            Time(d, "PVT_XRefLevel_RfEnv", 0, -10e-3, 10e-3);
            Time(d, "PVT_XScalePerDiv_RfEnv", 500e-6, 1e-9, 1e-3);
            Enum(d, "PVT_XRefPosition_RfEnv", XRefPositionIQ.Left);
            Amp(d, "YRefValue", 10, -250, 250);
            Rel(d, "YScalePerDiv", 10, 0.1, 20);
            Enum(d, "YRefPosition", YRefPosition.Top);
            Bool(d, "PVT_YAutoScale_RfEnv", true);
            Bool(d, "PVT_XAutoScale_RfEnv", true);
            d["Y Axis Unit"] = new AmplitudeUnitParameter("Y Axis Unit", AntennaAmplitudeUnit.DBm);
            Bool(d, "IFGain", false);
            Bool(d, "IFGainAuto", true);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
            Enum(d, "Average Type PvT", AverageTypePvT.RMS);
            Int(d, "PvT_SlotNum", 1, 1, 7);
            Enum(d, "PvT_MaskSelection", MaskSelection.Standard);
            Bool(d, "PVT_MaxHoldState", false);
            Bool(d, "PVT_MinHoldState", false);
            Bool(d, "PVT_LimitMaskState", true);
            Bool(d, "PVT_AllowToShowLimitMask", true);
            Bool(d, "PVT_TriggerLineState", true);
            Bool(d, "PVT_BurstLineState", true);
            Bool(d, "PVT_RampLineState", true);
            Time(d, "PVT_TriggerTime", 100e-6, 0, 10e-3);
            Time(d, "PVT_BurstStart", 275e-6, 0, 10e-3);
            Time(d, "PVT_BurstStop", 950e-6, 0, 10e-3);
            Time(d, "PVT_RampUpStart", 265e-6, 0, 10e-3);
            Time(d, "PVT_RampUpStop", 275e-6, 0, 10e-3);
            Time(d, "PVT_RampDownStart", 950e-6, 0, 10e-3);
            Time(d, "PVT_RampDownStop", 960e-6, 0, 10e-3);
            Bool(d, "MeasBar Show TimeSlot", true);
            Enum(d, "Analysis TimeSlot", PvTSlot.TS0);
            Int(d, "DisplayTimeSlotCount", 1, 1, 7);

            CommonMeasParameters.Fill(d);

            // Results.
            foreach (string name in new[] { "PVT_RfEnvelopeTrace", "PVT_MaxHoldTrace", "PVT_MinHoldTrace", "PVT_UpperLimitMaskTrace", "PVT_LowerLimitMaskTrace" })
                d[name] = FloatTraces ? (SAListParameter)new SAListParameter<float>(name) : new SAListParameter<double>(name);
            foreach (string name in new[] { "PVT_SlotAvgPwrTrace", "PVT_SlotWidthTrace" })
                d[name] = new SAListParameter<double>(name);
            foreach (string name in new[] { "PVT_MeanPower", "PVT_OffPower", "PVT_MaxPower", "PVT_MinPower" })
                Amp(d, name, 0, -1000, 1000);
            foreach (string name in new[] { "PVT_BurstWidthTime", "PVT_TriggerDiff", "PVT_RampUp", "PVT_RampDown" })
                Time(d, name, 0, -1, 1);
            Int(d, "PVT_NumOfSlotsInTrace", 0, 0, 7);
            d["PVT_SlotIndexTrace"] = new IntParameterArray("PVT_SlotIndexTrace", 7, 0, 0, 9);
            Bool(d, "Calculate Climits Fail", false);

            // Markers.
            Int(d, "SelectedMarker", 1, 1, MarkerCount);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Trace);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTraceType), MarkerTraceType.RfEnvelope);
            d["MarkerXValue"] = new TimeParameterArray("MarkerXValue", MarkerCount, 600e-6, 0, 10e-3);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, 1e6);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);

            _markers = new MarkerDataHandlerTimeDomain(MarkerCount, d);
            if (DeltaMarkersFromReference)
                _markers.FollowDeltaMarkers();
            _markers.ResultTraces = new SAListParameter[] {
                (SAListParameter)d["PVT_RfEnvelopeTrace"], (SAListParameter)d["PVT_MaxHoldTrace"], (SAListParameter)d["PVT_MinHoldTrace"],
                (SAListParameter)d["PVT_UpperLimitMaskTrace"], (SAListParameter)d["PVT_LowerLimitMaskTrace"] };

            RememberPresets();
            Measure();
            // Each change of a setting measures again.
            foreach (string name in new[] { "Start Frequency", "Stop Frequency", "PVT_SampleInterval", "YRefValue", "PVT_BurstStart", "PVT_BurstStop",
                                            "PVT_RampUpStart", "PVT_RampUpStop", "PVT_RampDownStart", "PVT_RampDownStop", "PVT_TriggerTime",
                                            "PVT_MaxHoldState", "PVT_MinHoldState", "PvT_MaskSelection" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
        }

        /// <summary>Whether a delta marker is placed from its reference marker through this measurement's time domain
        /// marker handler (the LTE screens read their markers through a handler of their own).</summary>
        protected virtual bool DeltaMarkersFromReference { get { return true; } }

        /// <summary>True where the presentation reads the envelope, hold and mask traces as float lists (LTE).</summary>
        protected virtual bool FloatTraces { get { return false; } }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public object SyncRoot { get { return _syncRoot; } }

        public MarkerDataHandlerBase MarkerDataHandler { get { return _markers; } }

        private double T(string name) { return ((ITimeParameter)DataDictionary[name]).Value; }

        /// <summary>Restore Meas Defaults: the settings back to their presets, then the results computed anew (the presets hold none).</summary>
        public override void Preset() {
            base.Preset();
            Measure();
        }

        /// <summary>Computes the envelope and every result from the present settings.</summary>
        public virtual void Measure() {
            // No input signal enters the result: the envelope is a noiseless trapezoid drawn only
            // from the ramp and burst settings. Calls with unchanged settings therefore give
            // identical traces, and a max or min hold trace equal to the envelope, unlike a
            // measured power vs time result.
            IDataDictionary d = DataDictionary;
            lock (_syncRoot) {
                double start = T("Start Frequency"), stop = T("Stop Frequency"), step = T("PVT_SampleInterval");
                int n = Math.Max(2, Math.Min(1000000, (int)Math.Round((stop - start) / step) + 1));
                double on = ((IAmplitudeParameter)d["YRefValue"]).Value - 20;
                double upStart = T("PVT_RampUpStart"), upStop = T("PVT_RampUpStop"), downStart = T("PVT_RampDownStart"), downStop = T("PVT_RampDownStop");
                double[] env = new double[n], upper = new double[n], lower = new double[n];
                double sum = 0, max = double.MinValue, min = double.MaxValue;
                int inBurst = 0;
                for (int i = 0; i < n; i++) {
                    double t = start + i * step;
                    double level = OffPower;
                    if (t >= upStop && t <= downStart) level = on;
                    else if (t >= upStart && t < upStop) level = OffPower + (on - OffPower) * (t - upStart) / Math.Max(1e-12, upStop - upStart);
                    else if (t > downStart && t <= downStop) level = on - (on - OffPower) * (t - downStart) / Math.Max(1e-12, downStop - downStart);
                    env[i] = level;
                    bool burst = t >= T("PVT_BurstStart") && t <= T("PVT_BurstStop");
                    upper[i] = burst ? on + 3 : (t >= upStart && t <= downStop ? on + 3 : OffPower + 18);
                    lower[i] = burst ? on - 3 : -200;
                    if (burst) {
                        sum += Math.Pow(10, level / 10);
                        max = Math.Max(max, level);
                        min = Math.Min(min, level);
                        inBurst++;
                    }
                }
                double mean = inBurst > 0 ? 10 * Math.Log10(sum / inBurst) : OffPower;
                SetList("PVT_RfEnvelopeTrace", env);
                SetList("PVT_UpperLimitMaskTrace", upper);
                SetList("PVT_LowerLimitMaskTrace", lower);
                Hold("PVT_MaxHoldTrace", "PVT_MaxHoldState", env, Math.Max);
                Hold("PVT_MinHoldTrace", "PVT_MinHoldState", env, Math.Min);
                ((IAmplitudeParameter)d["PVT_MeanPower"]).Value = mean;
                ((IAmplitudeParameter)d["PVT_OffPower"]).Value = OffPower;
                ((IAmplitudeParameter)d["PVT_MaxPower"]).Value = inBurst > 0 ? max : OffPower;
                ((IAmplitudeParameter)d["PVT_MinPower"]).Value = inBurst > 0 ? min : OffPower;
                ((ITimeParameter)d["PVT_BurstWidthTime"]).Value = T("PVT_BurstStop") - T("PVT_BurstStart");
                ((ITimeParameter)d["PVT_TriggerDiff"]).Value = T("PVT_BurstStart") - T("PVT_TriggerTime");
                ((ITimeParameter)d["PVT_RampUp"]).Value = upStop - upStart;
                ((ITimeParameter)d["PVT_RampDown"]).Value = downStop - downStart;
                ((IIntParameterArray)d["PVT_SlotIndexTrace"])[0].Value = (int)PvTSlot.TS0;
                SetList("PVT_SlotAvgPwrTrace", new[] { mean });
                SetList("PVT_SlotWidthTrace", new[] { T("PVT_BurstStop") - T("PVT_BurstStart") });
                ((IIntParameter)d["PVT_NumOfSlotsInTrace"]).Value = 1;
                bool fail = false;
                for (int i = 0; i < n; i++)
                    if (env[i] > upper[i] || env[i] < lower[i]) fail = true;
                ((IBooleanParameter)d["Calculate Climits Fail"]).Value = fail;
                _markers.XStart = start;
                _markers.XStep = step;
                ResultsUpdated = true;
            }
        }

        protected void SetList(string name, double[] values) {
            SAListParameter<float> floats = DataDictionary[name] as SAListParameter<float>;
            if (floats != null) floats.Value = new SAListValue<float>(Array.ConvertAll(values, v => (float)v));
            else ((SAListParameter<double>)DataDictionary[name]).Value = new SAListValue<double>(values);
        }

        /// <summary>A result list's values, whichever element type it holds.</summary>
        protected double[] GetList(string name) {
            SAListParameter list = (SAListParameter)DataDictionary[name];
            double[] values = new double[list.Length];
            for (int i = 0; i < values.Length; i++) values[i] = list.Value.GetDouble(i);
            return values;
        }

        // A hold trace keeps the larger (or smaller) of its points and the new envelope while its state is on.
        private void Hold(string name, string state, double[] env, Func<double, double, double> pick) {
            double[] hold = GetList(name);
            double[] values = (double[])env.Clone();
            if (((IBooleanParameter)DataDictionary[state]).Value && hold.Length == env.Length)
                for (int i = 0; i < env.Length; i++) values[i] = pick(hold[i], env[i]);
            SetList(name, values);
        }
    }
}
