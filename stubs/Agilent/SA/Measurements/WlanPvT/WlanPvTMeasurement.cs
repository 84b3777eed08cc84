// Stand-in for the host's WLAN transmit power vs time measurement: its data dictionary (every name
// the WLAN power vs time presentation reads), its marker data handler, and a result computed from
// its own settings: a burst between the ramp times at 20 dB below the reference level, linear
// ramps between the power-on and power-down ramp times, the off power at the noise floor.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WlanPvT {
    public class WlanPvTMeasurement : MeasurementBase {
        public const int MarkerCount = 12;
        private const double OffPower = -100;
        private readonly object _syncRoot = new object();
        private readonly DeltaMarkerDataHandler _markers;
        private double[] _envelope = new double[0];

        public WlanPvTMeasurement() : base("WlanPvT") {
            IDataDictionary d = DataDictionary;
            CommonMeasParameters.Fill(d);
            Enum(d, "WLANRadioStd", WLANRadioStandard.IEEE802_11a);
            Freq(d, "Center Frequency", 2.412e9, 10e6, 6e9);
            Freq(d, "PVT_InfoBwResult", 20e6, 1e3, 160e6);
            Freq(d, "PVT_InfoBw", 20e6, 1e3, 160e6);
            Int(d, "PVT_ActualAcqPoints", 2, 2, 100000);
            Time(d, "Start Frequency", 0, 0, 10e-3);
            Time(d, "Stop Frequency", 241e-6, 0, 10e-3);
            Bool(d, "PVT_AllowToShowLimitMask", true);
            foreach (string name in new[] { "PVT_RfEnvelopeTrace", "PVT_MaxHoldTrace", "PVT_MinHoldTrace" })
                d[name] = new SAListParameter<float>(name);
            Time(d, "PVT_ActualSampleInterval", 50e-9, 1e-9, 1e-4);
            Time(d, "PVT_TriggerTime", 10e-6, 0, 10e-3);
            Time(d, "PVT_BurstStart", 20e-6, 0, 10e-3);
            Time(d, "PVT_BurstStop", 220e-6, 0, 10e-3);
            Time(d, "PVT_RampUpStart", 19e-6, 0, 10e-3);
            Time(d, "PVT_RampUpStop", 20e-6, 0, 10e-3);
            Time(d, "PVT_RampDownStart", 220e-6, 0, 10e-3);
            Time(d, "PVT_RampDownStop", 221e-6, 0, 10e-3);
            foreach (string view in new[] { "RfEnv", "Rise", "Fall" }) {
                Time(d, "PVT_XRefLevel_" + view, 0, -10e-3, 10e-3);
                Time(d, "PVT_XScalePerDiv_" + view, view == "RfEnv" ? 25e-6 : 1e-6, 1e-9, 1e-3);
                Enum(d, "PVT_XRefPosition_" + view, XRefPosition.Left);
                Bool(d, "PVT_XAutoScale_" + view, true);
                Amp(d, "PVT_YRefLevel_" + view, 10, -250, 250);
                Enum(d, "PVT_YRefPosition_" + view, YRefPosition.Top);
                if (view != "RfEnv") Rel(d, "PVT_YScalePerDiv_" + view, 10, 0.1, 20);
            }
            Rel(d, "YScalePerDiv", 10, 0.1, 20);
            Enum(d, "ViewSwitch", ViewSelect.RfEnvelope);
            Enum(d, "PvT_Fail", Fail.Both);
            Enum(d, "PvT_MaskSelection", TdPvT.MaskSelection.Standard);
            Enum(d, "PVT_IFFilterType", TdPvT.IFFilterType.Gaussian);
            Bool(d, "IFGain", false);
            Bool(d, "Average State", false);
            Int(d, "Average Number", 10, 1, 20001);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
            Enum(d, "Average Type PvT", AverageTypePvT.Power);
            Bool(d, "PVT_MaxHoldState", false);
            Bool(d, "PVT_MinHoldState", false);
            Bool(d, "PVT_BurstLineState", true);
            Bool(d, "PVT_RampLineState", true);
            Bool(d, "DirtyMarker", false);
            Time(d, "PvT_BurstTime", 200e-6, 1e-6, 10e-3);
            Time(d, "PvT_RampTimeLength", 2e-6, 1e-9, 1e-3);
            Time(d, "PvT_MaxRampUpTime", 2e-6, 1e-9, 1e-3);
            Time(d, "PvT_MaxRampDownTime", 2e-6, 1e-9, 1e-3);
            Rel(d, "PvT_UpStartLevel", 10, 0, 100);
            Rel(d, "PvT_UpEndLevel", 90, 0, 100);
            Rel(d, "PvT_DownStartLevel", 90, 0, 100);
            Rel(d, "PvT_DownEndLevel", 10, 0, 100);
            foreach (string name in new[] { "PVT_MeanPower", "PVT_PowerOnStartLevel", "PVT_PowerOnStopLevel", "PVT_PowerDownStartLevel", "PVT_PowerDownStopLevel" })
                Amp(d, name, 0, -1000, 1000);
            foreach (string name in new[] { "PVT_BurstWidthTime", "PVT_RampUp", "PVT_RampDown" })
                Time(d, name, 0, -1, 1);
            Bool(d, "Calculate Climits Fail", false);

            // Markers.
            Int(d, "SelectedMarker", 1, 1, MarkerCount);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerXValue"] = new TimeParameterArray("MarkerXValue", MarkerCount, 100e-6, 0, 10e-3);
            // Each marker's level, a plain number: the presentation writes its unit after it. It follows the marker's time.
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MarkerCount, 0, 0, MarkerCount);
            // The trace each marker reads: the average envelope, or a hold trace.
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTraceType), MarkerTraceType.Average);
            // The marker type under the name the marker data handler reads too.
            d["MarkerType"] = d["MarkerTypeEnum"];
            _markers = new DeltaMarkerDataHandler(d, ValueAt);

            RememberPresets();
            Measure();
            foreach (string name in new[] { "PVT_BurstStart", "PVT_BurstStop", "PVT_RampUpStart", "PVT_RampUpStop", "PVT_RampDownStart", "PVT_RampDownStop", "PVT_YRefLevel_RfEnv", "PVT_InfoBw", "PVT_MaxHoldState", "PVT_MinHoldState", "PVT_XAutoScale_Rise", "PVT_XAutoScale_Fall" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
        }

        /// <summary>Set when a new result is there; the view clears it once drawn.</summary>
        public bool ResultsUpdated { get; set; }

        public object SyncRoot { get { return _syncRoot; } }

        public MarkerDataHandler MarkerDataHandler { get { return _markers; } }

        /// <summary>The RF envelope, one point a sample interval from time zero.</summary>
        public double[] Envelope { get { return _envelope; } }

        private double T(string name) { return ((ITimeParameter)DataDictionary[name]).Value; }

        private double ValueAt(int trace, double x) {
            string hold = trace == (int)MarkerTraceType.MaxHold ? "PVT_MaxHoldTrace" : trace == (int)MarkerTraceType.MinHold ? "PVT_MinHoldTrace" : null;
            float[] held = hold == null ? null : ((SAListParameter<float>)DataDictionary[hold]).Value;
            int length = held != null ? held.Length : _envelope.Length;
            if (length == 0) return OffPower;
            int i = Math.Max(0, Math.Min(length - 1, (int)Math.Round(x / T("PVT_ActualSampleInterval"))));
            return held != null ? held[i] : _envelope[i];
        }

        private static void Hold(IDataDictionary d, string name, string state, float[] trace, Func<float, float, float> keep) {
            SAListParameter<float> hold = (SAListParameter<float>)d[name];
            float[] last = hold.Value;
            if (!((IBooleanParameter)d[state]).Value || last == null || last.Length != trace.Length) {
                hold.Value = (float[])trace.Clone();
                return;
            }
            float[] held = new float[trace.Length];
            for (int i = 0; i < held.Length; i++) held[i] = keep(last[i], trace[i]);
            hold.Value = held;
        }

        private void AutoScaleX(string view, double left) {
            if (!((IBooleanParameter)DataDictionary["PVT_XAutoScale_" + view]).Value) return;
            XRefPosition position = (XRefPosition)((IEnumParameter)DataDictionary["PVT_XRefPosition_" + view]).Value;
            int divisions = position == XRefPosition.Left ? 0 : position == XRefPosition.Center ? 5 : 10;
            ((ITimeParameter)DataDictionary["PVT_XRefLevel_" + view]).Value = left + divisions * T("PVT_XScalePerDiv_" + view);
        }

        /// <summary>Computes the envelope and the burst's powers and times from the present settings.</summary>
        public void Measure() {
            IDataDictionary d = DataDictionary;
            lock (_syncRoot) {
                double step = T("PVT_ActualSampleInterval");
                double stop = T("PVT_RampDownStop") + T("PVT_BurstStart");
                int n = Math.Max(2, Math.Min(100000, (int)Math.Round(stop / step) + 1));
                double on = ((IAmplitudeParameter)d["PVT_YRefLevel_RfEnv"]).Value - 20;
                double upStart = T("PVT_RampUpStart"), upStop = T("PVT_RampUpStop"), downStart = T("PVT_RampDownStart"), downStop = T("PVT_RampDownStop");
                double[] env = new double[n];
                double sum = 0;
                int inBurst = 0;
                for (int i = 0; i < n; i++) {
                    double t = i * step;
                    double level = OffPower;
                    if (t >= upStop && t <= downStart) level = on;
                    else if (t >= upStart && t < upStop) level = OffPower + (on - OffPower) * (t - upStart) / Math.Max(1e-12, upStop - upStart);
                    else if (t > downStart && t <= downStop) level = on - (on - OffPower) * (t - downStart) / Math.Max(1e-12, downStop - downStart);
                    env[i] = level;
                    if (t >= T("PVT_BurstStart") && t <= T("PVT_BurstStop")) {
                        sum += Math.Pow(10, level / 10);
                        inBurst++;
                    }
                }
                _envelope = env;
                // The traces the graphs draw: the envelope, and the hold traces kept against the last ones while their hold is on.
                float[] trace = Array.ConvertAll(env, v => (float)v);
                ((SAListParameter<float>)d["PVT_RfEnvelopeTrace"]).Value = trace;
                Hold(d, "PVT_MaxHoldTrace", "PVT_MaxHoldState", trace, Math.Max);
                Hold(d, "PVT_MinHoldTrace", "PVT_MinHoldState", trace, Math.Min);
                ((IIntParameter)d["PVT_ActualAcqPoints"]).Value = n;
                ((ITimeParameter)d["Stop Frequency"]).Value = (n - 1) * step;
                // A peak search covers the whole envelope.
                _markers.XStart = 0;
                _markers.XStop = (n - 1) * step;
                ((IFrequencyParameter)d["PVT_InfoBwResult"]).Value = ((IFrequencyParameter)d["PVT_InfoBw"]).Value;
                ((IAmplitudeParameter)d["PVT_MeanPower"]).Value = inBurst > 0 ? 10 * Math.Log10(sum / inBurst) : OffPower;
                ((IAmplitudeParameter)d["PVT_PowerOnStartLevel"]).Value = OffPower;
                ((IAmplitudeParameter)d["PVT_PowerOnStopLevel"]).Value = on;
                ((IAmplitudeParameter)d["PVT_PowerDownStartLevel"]).Value = on;
                ((IAmplitudeParameter)d["PVT_PowerDownStopLevel"]).Value = OffPower;
                ((ITimeParameter)d["PVT_BurstWidthTime"]).Value = T("PVT_BurstStop") - T("PVT_BurstStart");
                ((ITimeParameter)d["PVT_RampUp"]).Value = upStop - upStart;
                ((ITimeParameter)d["PVT_RampDown"]).Value = downStop - downStart;
                // Auto scale puts the ramp up two divisions after the rise graph's left edge and the ramp down two before the fall graph's right edge.
                AutoScaleX("Rise", upStart - 2 * T("PVT_XScalePerDiv_Rise"));
                AutoScaleX("Fall", downStop - 8 * T("PVT_XScalePerDiv_Fall"));
                ResultsUpdated = true;
                if (_markers != null) _markers.WriteLevels();
            }
        }
    }
}
