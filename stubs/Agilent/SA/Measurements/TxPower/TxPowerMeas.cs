// Stand-in for the host's transmit power measurement (a burst's power in zero span): the swept front end's
// settings and the Tx power settings its panels bind; the RF envelope over the sweep time computed from them:
// a burst of -10 dBm in the middle of the sweep (a GSM burst, 542.8 us; in TD-SCDMA one 675 us time slot)
// over the noise floor of the RBW and the attenuation; the threshold absolute, or relative to the peak; the
// output power averaged (RMS, log, max or min) over the points above the threshold, over the set burst
// width about the burst's middle, or over one time slot, as the method says; the power range; an auto scaled time axis spans the sweep.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.TxPower {
    public class TxPowerMeas : SweptMeasurementBase {
        public const int Points = 1001;
        public const int MarkerCount = 12;
        public const double BurstPower = -10;
        public const double SlotWidth = 675e-6;

        public TxPowerMeas() : this(MeasMode.Normal) {
        }

        public TxPowerMeas(MeasMode mode) : base("Transmit Power") {
            m_MeasMode = mode;
            IDataDictionary d = DataDictionary;
            bool td = mode == MeasMode.TDSCDMA;
            GpsaParameters.Bool(d, "DirtyMarker", false);
            GpsaParameters.Enum(d, Names.RadioStandard, RadioStandard.None);
            GpsaParameters.Bool(d, "m_isPausing", false);
            GpsaParameters.Time(d, "TXP_SweepTime", td ? 2e-3 : 1e-3, 1e-6, 1);
            GpsaParameters.Int(d, "TXP_SweepTimeInSlot", 1, 1, 100);
            GpsaParameters.Int(d, "TXP_MeasureTimeSlots", 1, 1, 7);
            GpsaParameters.Bool(d, "TXP_MaxHoldState", false);
            GpsaParameters.Bool(d, "TXP_MinHoldState", false);
            GpsaParameters.Bool(d, "TXP_BarGraphState", true);
            GpsaParameters.Time(d, "TXP_XRefLevel_RfEnv", 0, -1, 1);
            GpsaParameters.Time(d, "TXP_XScalePerDiv_RfEnv", 1e-4, 1e-9, 1);
            // The envelope graph hands both positions on as their numbers.
            GpsaParameters.Put(d, new EnumValueParameter("TXP_XRefPosition_RfEnv", XRefPosition.Left));
            GpsaParameters.Put(d, new EnumValueParameter("YRefPosition", YRefPosition.Top));
            GpsaParameters.Bool(d, "TXP_XAutoScale_RfEnv", true);
            GpsaParameters.Bool(d, "TXP_YAutoScale_RfEnv", true);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp);
            GpsaParameters.Enum(d, "Average Type Txp", AverageTypeTxp.PwrRMS);
            GpsaParameters.Enum(d, "TXP_ThresholdType", eThresholdType.Relative);
            GpsaParameters.Amp(d, "TXP_AbsAmpThresholdInputBuffer", -30, -200, 100);
            GpsaParameters.Rel(d, "TXP_RelAmpThresholdInputBuffer", -6, -200, 0);
            GpsaParameters.Enum(d, "TXP_MeasMethod", td ? MeasMethod.SINGLE_TIME_SLOT : MeasMethod.AboveThreshold);
            GpsaParameters.Time(d, "TXP_BurstWidth", 542.8e-6, 1e-6, 1);
            GpsaParameters.Bool(d, "TXP_BurstWidthAuto", true);
            GpsaParameters.Freq(d, "TXP_InfoBw", 1e6, 1e3, 8e6);
            if (!d.Contains("IFGain")) GpsaParameters.Bool(d, "IFGain", false);
            if (!d.Contains("IFGainAuto")) GpsaParameters.Bool(d, "IFGainAuto", true);
            if (td) {
                GpsaParameters.Enum(d, "Analysis TimeSlot", StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.Ts0);
                GpsaParameters.Bool(d, "MeasBar Show TimeSlot", true);
                GpsaParameters.Int(d, "DisplayTimeSlotCount", 1, 1, 9);
            }
            // Results.
            GpsaParameters.Amp(d, "TXP_OutputPwr", double.NaN, -1000, 1000);
            GpsaParameters.Amp(d, "TXP_CurrentOutputPwr", double.NaN, -1000, 1000);
            GpsaParameters.Amp(d, "TXP_CurrentMaxPoint", double.NaN, -1000, 1000);
            GpsaParameters.Amp(d, "TXP_CurrentMinPoint", double.NaN, -1000, 1000);
            GpsaParameters.Time(d, "TXP_FullBurstWidth", 0, 0, 1);
            GpsaParameters.Amp(d, "TXP_AbsAmpThreshold", -30, -1000, 1000);
            GpsaParameters.Rel(d, "TXP_RelAmpThreshold", -6, -1000, 1000);
            GpsaParameters.Int(d, "TXP_AboveThresholdPts", 0, 0, Points);
            GpsaParameters.Int(d, "TXP_MeasuredBurstPts", 0, 0, Points);
            GpsaParameters.Int(d, "TXP_SingleTimeSlotPts", 0, 0, Points);
            d["TXP_RfEnvelopeTrace"] = new SAListParameter<float>("TXP_RfEnvelopeTrace");
            d["TXP_MaxHoldTrace"] = new SAListParameter<float>("TXP_MaxHoldTrace");
            d["TXP_MinHoldTrace"] = new SAListParameter<float>("TXP_MinHoldTrace");
            GpsaParameters.Enum(d, "TXP_IFFilterType", Agilent.SA.MAC.PhysicsEnums.RBWType.Gaussian);
            GpsaParameters.Int(d, "TXP_ActualAcqPoints", Points, 1, 1000000);
            GpsaParameters.Time(d, "TXP_SampleInterval", 1e-6, 1e-9, 1);
            GpsaParameters.Time(d, "TXP_StartTime", 0, 0, 1);
            GpsaParameters.Time(d, "TXP_StopTime", 0, 0, 1);
            GpsaParameters.Time(d, "TXP_BurstStartTime", 0, 0, 1);
            GpsaParameters.Time(d, "TXP_BurstStopTime", 0, 0, 1);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", MarkerCount, false);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", MarkerCount, 0, -1, 1);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", MarkerCount, 0, 0, Points);
            d["MarkerYValue"] = new AmplitudeParameterArray("MarkerYValue", MarkerCount, 0, -1000, 1000);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MarkerCount, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Normal);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", MarkerCount, typeof(MarkerTraceType), MarkerTraceType.Average);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", MarkerCount, 1, 1, MarkerCount);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MarkerCount);
            GpsaParameters.Bool(d, "CoupleMarkers", false);
            MarkerDataHandler = new TxPowerMarkerDataHandler(MarkerCount, d);
            RememberPresets();
            Follow((s, e) => Compute(), "TXP_SweepTime", "TXP_InfoBw", "Mechanical Atten", "Average Type Txp", "TXP_ThresholdType",
                "TXP_AbsAmpThresholdInputBuffer", "TXP_RelAmpThresholdInputBuffer", "TXP_MeasMethod", "TXP_BurstWidth", "TXP_BurstWidthAuto", "TXP_MaxHoldState", "TXP_MinHoldState", "TXP_XAutoScale_RfEnv");
            Compute();
        }

        public TxPowerMarkerDataHandler MarkerDataHandler { get; private set; }

        /// <summary>The measurement's mode (Normal, TD-SCDMA, ...).</summary>
        public MeasMode m_MeasMode;

        /// <summary>The width of the burst at the input: a GSM burst, or one TD-SCDMA time slot.</summary>
        public double BurstWidthAtInput { get { return m_MeasMode == MeasMode.TDSCDMA ? SlotWidth : 542.8e-6; } }

        private static double Power(double dbm) { return Math.Pow(10, dbm / 10); }

        /// <summary>A hold trace: the trace while its state is off, else each point held against the new trace.</summary>
        private void Hold(string name, string state, float[] trace, Func<float, float, float> keep) {
            SAListParameter<float> hold = (SAListParameter<float>)DataDictionary[name];
            float[] held = (float[])trace.Clone();
            if (((IBooleanParameter)DataDictionary[state]).Value && hold.Value.Count == trace.Length)
                for (int i = 0; i < held.Length; i++) held[i] = keep(held[i], hold.Value[i]);
            hold.Value = new SAListValue<float>(held);
        }

        public void Compute() {
            IDataDictionary d = DataDictionary;
            double sweep = Number("TXP_SweepTime");
            double floor = -174 + 10 * Math.Log10(Number("TXP_InfoBw")) + 10 + Number("Mechanical Atten");
            double start = (sweep - BurstWidthAtInput) / 2, stop = start + BurstWidthAtInput;
            float[] trace = new float[Points];
            double peak = double.MinValue;
            for (int i = 0; i < Points; i++) {
                double t = sweep * i / (Points - 1);
                bool on = t >= start && t <= stop;
                trace[i] = (float)(10 * Math.Log10(Power(floor) + (on ? Power(BurstPower) : 0)));
                peak = Math.Max(peak, trace[i]);
            }
            bool relative = (eThresholdType)((IEnumParameter)d["TXP_ThresholdType"]).Value == eThresholdType.Relative;
            double rel = Number("TXP_RelAmpThresholdInputBuffer");
            double threshold = relative ? peak + rel : Number("TXP_AbsAmpThresholdInputBuffer");
            MeasMethod method = (MeasMethod)((IEnumParameter)d["TXP_MeasMethod"]).Value;
            // The stretch measured: the points above the threshold, the set width (or the burst's, auto) about
            // the burst's middle, or one time slot from the burst's start.
            double width = method == MeasMethod.SINGLE_TIME_SLOT ? SlotWidth
                : ((IBooleanParameter)d["TXP_BurstWidthAuto"]).Value ? BurstWidthAtInput : Number("TXP_BurstWidth");
            double from = method == MeasMethod.SINGLE_TIME_SLOT ? start : (start + stop - width) / 2;
            int count = 0, above = 0;
            double sum = 0, max = double.MinValue, min = double.MaxValue;
            AverageTypeTxp avg = (AverageTypeTxp)((IEnumParameter)d["Average Type Txp"]).Value;
            for (int i = 0; i < Points; i++) {
                double t = sweep * i / (Points - 1);
                if (trace[i] > threshold) above++;
                bool take = method == MeasMethod.AboveThreshold ? trace[i] > threshold : t >= from && t <= from + width;
                if (!take) continue;
                count++;
                sum += avg == AverageTypeTxp.LogPwrVideoAvg ? trace[i] : Power(trace[i]);
                max = Math.Max(max, trace[i]);
                min = Math.Min(min, trace[i]);
            }
            double output = count == 0 ? double.NaN
                : avg == AverageTypeTxp.MaximumAvg ? max : avg == AverageTypeTxp.MinimumAvg ? min
                : avg == AverageTypeTxp.LogPwrVideoAvg ? sum / count : 10 * Math.Log10(sum / count);
            ((SAListParameter<float>)d["TXP_RfEnvelopeTrace"]).Value = new SAListValue<float>(trace);
            Hold("TXP_MaxHoldTrace", "TXP_MaxHoldState", trace, Math.Max);
            Hold("TXP_MinHoldTrace", "TXP_MinHoldState", trace, Math.Min);
            ((ITimeParameter)d["TXP_SampleInterval"]).Value = sweep / (Points - 1);
            ((ITimeParameter)d["TXP_StopTime"]).Value = sweep;
            // An auto scaled time axis spans the sweep.
            if (((IBooleanParameter)d["TXP_XAutoScale_RfEnv"]).Value) ((ITimeParameter)d["TXP_XScalePerDiv_RfEnv"]).Value = sweep / 10;
            ((ITimeParameter)d["TXP_BurstStartTime"]).Value = method == MeasMethod.AboveThreshold ? start : from;
            ((ITimeParameter)d["TXP_BurstStopTime"]).Value = method == MeasMethod.AboveThreshold ? stop : from + width;
            ((IAmplitudeParameter)d["TXP_AbsAmpThreshold"]).Value = threshold;
            ((IRelativeAmplitudeParameter)d["TXP_RelAmpThreshold"]).Value = threshold - peak;
            ((IAmplitudeParameter)d["TXP_OutputPwr"]).Value = output;
            ((IAmplitudeParameter)d["TXP_CurrentOutputPwr"]).Value = output;
            ((IAmplitudeParameter)d["TXP_CurrentMaxPoint"]).Value = count == 0 ? double.NaN : max;
            ((IAmplitudeParameter)d["TXP_CurrentMinPoint"]).Value = count == 0 ? double.NaN : min;
            ((ITimeParameter)d["TXP_FullBurstWidth"]).Value = BurstWidthAtInput;
            if (((IBooleanParameter)d["TXP_BurstWidthAuto"]).Value) ((ITimeParameter)d["TXP_BurstWidth"]).Value = BurstWidthAtInput;
            ((IIntParameter)d["TXP_AboveThresholdPts"]).Value = above;
            ((IIntParameter)d["TXP_MeasuredBurstPts"]).Value = method != MeasMethod.AboveThreshold ? count : 0;
            ((IIntParameter)d["TXP_SingleTimeSlotPts"]).Value = method == MeasMethod.SINGLE_TIME_SLOT ? count : 0;
        }
    }
}
