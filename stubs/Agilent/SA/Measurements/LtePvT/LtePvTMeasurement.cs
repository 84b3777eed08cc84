// Stand-in for the host's LTE transmit power vs time measurement: the burst model of the TD-SCDMA
// power vs time stand-in (envelope, hold and mask traces, burst powers and times computed from its
// own settings) under the names the LTE power vs time presentation reads, with its rise and fall
// windows (auto scaled about the ramps), the off power results, the slot and subframe tables and the marker handler its marker
// keys use.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.LtePvT {
    public class LtePvTMeasurement : TdPvT.TdscdmaPvTMeasurement {
        private readonly DeltaMarkerDataHandler _markerHandler;

        public LtePvTMeasurement() : this("LtePvT", LteDuplexDivisionMode.Fdd) {
        }

        protected LtePvTMeasurement(string measurementName, LteDuplexDivisionMode duplex) : base(measurementName) {
            IDataDictionary d = DataDictionary;
            // The LTE views draw the envelope from 100 us before the frame's start.
            Time(d, "Start Frequency", -100e-6, -10e-3, 10e-3);
            Enum(d, "DemodLTEDuplexMode", duplex);
            Enum(d, "PredefPRACHFormat", PRACHPreambleFormat.Off);
            Enum(d, "NbIotSubCarrierSpacing", NBIoTSubCarrierSpacingMode.SubCarrierSpacing15);
            Enum(d, "PredefCpLengthMode", PreCpLengthMode.Normal);
            Enum(d, "ModeLTEPresetToStandardState", OnOffValue.Off);
            Int(d, "LTEPowerMeasureInterval", 10, 1, 20);
            Enum(d, "DemodLTELinkType", duplex == LteDuplexDivisionMode.Tdd ? LteLinkType.TDD : LteLinkType.FDD);
            Enum(d, "AnalysisSlot", TddLteAnalysisSlotSelection.TS0);
            Enum(d, "DemodLTEUlDlAllocation", LteUlDlAllocationType.Type0Config);
            Enum(d, "ViewSwitch", ViewSelect.RfEnvelope);
            Bool(d, "PVTNoiseCorrection", false);
            Bool(d, "PVT_BurstTraceState", true);
            Bool(d, "PvT_IbwAutoMan", true);
            Time(d, "PVT_ActualSampleInterval", 1e-6, 1e-9, 1e-3);
            Amp(d, "PVT_YRefLevel_RfEnv", 10, -250, 250);
            Enum(d, "PVT_YRefPosition_RfEnv", YRefPosition.Top);
            Enum(d, "PVT_XRefPosition_RfEnv", XRefPosition.Left);
            foreach (string edge in new[] { "Rise", "Fall" }) {
                Time(d, "PVT_XRefLevel_" + edge, 0, -10e-3, 10e-3);
                Time(d, "PVT_XScalePerDiv_" + edge, 2e-6, 1e-9, 1e-3);
                Enum(d, "PVT_XRefPosition_" + edge, XRefPosition.Left);
                Bool(d, "PVT_XAutoScale_" + edge, true);
                Amp(d, "PVT_YRefLevel_" + edge, 10, -250, 250);
                Rel(d, "PVT_YScalePerDiv_" + edge, 10, 0.1, 20);
                Enum(d, "PVT_YRefPosition_" + edge, YRefPosition.Top);
            }
            // The ramp thresholds, dB below the mean power.
            Double(d, "PvT_UpStartLevel", -60, -200, 0);
            Double(d, "PvT_UpEndLevel", -1, -200, 0);
            Double(d, "PvT_DownStartLevel", -1, -200, 0);
            Double(d, "PvT_DownEndLevel", -60, -200, 0);
            Time(d, "PvT_RampTimeLength", 10e-6, 0, 1e-3);
            foreach (string name in new[] { "PVT_MeanPowerSecond", "PVT_OffPowerAfter" })
                Amp(d, name, 0, -1000, 1000);
            Time(d, "PVT_OffPowerTime", 0, 0, 1);
            foreach (string name in new[] { "PVT_OffPower_Fail", "PVT_RampUp_Fail", "PVT_RampDown_Fail" })
                Bool(d, name, false);
            foreach (string name in new[] { "PVT_SubframeAvgPwrTrace", "PVT_SubframeWidthTrace" })
                d[name] = new SAListParameter<double>(name);
            // Each marker's level, a plain number: the presentation writes its unit after it. It follows the marker's time.
            d["MarkerYValue"] = new DoubleParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            _markerHandler = new DeltaMarkerDataHandler(d, TraceValueAt);
            RememberPresets();
            Measure();
            foreach (string name in new[] { "PvT_UpStartLevel", "PvT_UpEndLevel", "PvT_DownStartLevel", "PvT_DownEndLevel", "PVT_XAutoScale_Rise", "PVT_XAutoScale_Fall" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Measure();
            ((IDataObject)d["LTEPowerMeasureInterval"]).AfterValueChanged += (s, e) => Measure();
        }

        // The LTE screens read their markers through their own handler.
        protected override bool DeltaMarkersFromReference { get { return false; } }

        // The LTE views read the envelope, hold and mask traces as float lists.
        protected override bool FloatTraces { get { return true; } }

        public new MarkerDataHandler MarkerDataHandler { get { return _markerHandler; } }

        public IBooleanParameter NoiseCorrection { get { return DataDictionary.SafeGet<IBooleanParameter>("PVTNoiseCorrection"); } }

        public IOnOffParameter Nfe { get { return DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections"); } }

        // The value of a result trace (0-based: envelope, max hold, min hold, upper and lower mask) at a time.
        private double TraceValueAt(int trace, double x) {
            string[] names = { "PVT_RfEnvelopeTrace", "PVT_MaxHoldTrace", "PVT_MinHoldTrace", "PVT_UpperLimitMaskTrace", "PVT_LowerLimitMaskTrace" };
            double[] list = GetList(names[Math.Max(0, Math.Min(names.Length - 1, trace))]);
            double start = ((ITimeParameter)DataDictionary["Start Frequency"]).Value, step = ((ITimeParameter)DataDictionary["PVT_SampleInterval"]).Value;
            if (list.Length == 0 || step <= 0) return 0;
            int i = (int)Math.Round((x - start) / step);
            return list[Math.Max(0, Math.Min(list.Length - 1, i))];
        }

        /// <summary>Computes the burst, then the LTE results: the second mean power, off powers, ramp times against the thresholds, the subframe table.</summary>
        public override void Measure() {
            base.Measure();
            IDataDictionary d = DataDictionary;
            if (!d.Contains("PVT_SubframeAvgPwrTrace")) return;
            lock (SyncRoot) {
                double mean = ((IAmplitudeParameter)d["PVT_MeanPower"]).Value, off = ((IAmplitudeParameter)d["PVT_OffPower"]).Value;
                ((IAmplitudeParameter)d["PVT_MeanPowerSecond"]).Value = mean;
                ((IAmplitudeParameter)d["PVT_OffPowerAfter"]).Value = off;
                double burstStop = ((ITimeParameter)d["PVT_BurstStop"]).Value, stop = ((ITimeParameter)d["Stop Frequency"]).Value;
                ((ITimeParameter)d["PVT_OffPowerTime"]).Value = Math.Max(0, stop - burstStop);
                // A ramp fails when it is longer than the allowed ramp time; the off power fails above -85 dBm.
                double allowed = ((ITimeParameter)d["PvT_RampTimeLength"]).Value;
                ((IBooleanParameter)d["PVT_RampUp_Fail"]).Value = ((ITimeParameter)d["PVT_RampUp"]).Value > allowed;
                ((IBooleanParameter)d["PVT_RampDown_Fail"]).Value = ((ITimeParameter)d["PVT_RampDown"]).Value > allowed;
                ((IBooleanParameter)d["PVT_OffPower_Fail"]).Value = off > -85;
                // A row a whole subframe (1 ms) of the measure interval (in slots of 0.5 ms): the envelope's mean power over
                // it (the off power past the envelope's end), and the time it is within 3 dB of the burst's mean power.
                double[] env = GetList("PVT_RfEnvelopeTrace"), sum = new double[((IIntParameter)d["LTEPowerMeasureInterval"]).Value / 2];
                double[] power = new double[sum.Length], width = new double[sum.Length];
                int[] count = new int[sum.Length];
                double step = ((ITimeParameter)d["PVT_SampleInterval"]).Value;
                double start = ((ITimeParameter)d["Start Frequency"]).Value;
                for (int i = 0; i < env.Length; i++) {
                    int k = (int)Math.Floor((start + i * step) / 1e-3 + 1e-9);
                    if (k < 0) continue;
                    if (k >= sum.Length) break;
                    sum[k] += Math.Pow(10, env[i] / 10);
                    count[k]++;
                    if (env[i] >= mean - 3) width[k] += step;
                }
                for (int k = 0; k < sum.Length; k++) power[k] = count[k] > 0 ? 10 * Math.Log10(sum[k] / count[k]) : off;
                ((SAListParameter<double>)d["PVT_SubframeAvgPwrTrace"]).Value = new SAListValue<double>(power);
                ((SAListParameter<double>)d["PVT_SubframeWidthTrace"]).Value = new SAListValue<double>(width);
                // Auto scale centres the rise graph on the ramp up and the fall graph on the ramp down.
                foreach (string edge in new[] { "Rise", "Fall" }) {
                    if (!((IBooleanParameter)d["PVT_XAutoScale_" + edge]).Value) continue;
                    string ramp = edge == "Rise" ? "PVT_RampUp" : "PVT_RampDown";
                    double middle = (((ITimeParameter)d[ramp + "Start"]).Value + ((ITimeParameter)d[ramp + "Stop"]).Value) / 2;
                    int divisions = 5 * (int)(XRefPosition)((IEnumParameter)d["PVT_XRefPosition_" + edge]).Value - 5;
                    ((ITimeParameter)d["PVT_XRefLevel_" + edge]).Value = middle + divisions * ((ITimeParameter)d["PVT_XScalePerDiv_" + edge]).Value;
                }
                if (_markerHandler == null) return;
                // A peak search covers the whole envelope.
                _markerHandler.XStart = ((ITimeParameter)d["Start Frequency"]).Value;
                _markerHandler.XStop = stop;
                _markerHandler.WriteLevels();
            }
        }
    }
}
