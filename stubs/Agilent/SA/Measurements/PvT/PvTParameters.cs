// Stand-in for the host's power vs time parameter set: every setting and result the power vs time screen and menus read, by name.
// The analyzer's common settings (frequency, amplitude, input, attenuation, trigger, markers' shared
// names, ...) are those of the swept SA stand-in; the power vs time settings and results follow.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.MAC.PvT;
using Agilent.SA.MAC.PhysicsEnums;
using Agilent.SA.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT {
    internal static class PvTParameters {
        public const int Regions = 12;
        public const int Markers = 12;
        public const int Slots = 8;

        // Adds an entry the dictionary does not hold yet.
        private static T Add<T>(IDataDictionary d, T p) where T : IDataObject {
            if (!d.Contains(p.Name)) d[p.Name] = p;
            return (T)d[p.Name];
        }

        private static void Add(IDataDictionary d, IParameterArray a) {
            if (!d.Contains(a.Key)) d[a.Key] = a;
        }

        public static void Fill(PvTMeasurement meas, IDataDictionary d) {
            GpsaParameters.AddAll(d, new GPSAMeasurement().DataDictionary);

            Add(d, new EnumParameter("Average Type PvT", typeof(AverageTypePvTGsm), AverageTypePvTGsm.PwrRms));
            Add(d, new EnumParameter("PvT_MaskRefPowerType", typeof(GsmMaskRefPowerType), GsmMaskRefPowerType.UsefulPart));
            Add(d, new EnumParameter("Burst Sync", typeof(GsmBurstSyncType), GsmBurstSyncType.TrainingSeq));
            Add(d, new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTraceType_GsmEdge), MarkerTraceType_GsmEdge.RFEnvelope));
            Add(d, new BooleanParameter("PVT_MaxHoldState", false));
            Add(d, new BooleanParameter("PVT_MinHoldState", false));
            Add(d, new BooleanParameter("PVT_LimitMaskState", true));
            Add(d, new IntParameter("SelectedMarker", 1, 0, 100000));
            Add(d, new EnumParameter("PvT_TimeSlotLength", typeof(GsmTimeSlotLength), GsmTimeSlotLength.Even));
            Add(d, new EnumParameter("PvT_ApplyCustomMask", typeof(GsmPvtCustomMaskType), GsmPvtCustomMaskType.All));
            Add(d, new DoubleParameterArray("MarkerXValue", Markers, 0, -1e12, 1e12));
            Add(d, new EnumParameter("ViewSwitch", typeof(ViewSelect), ViewSelect.RF_ENVELOP_VIEW));
            Add(d, new BooleanParameter("PvT_LimitTest", true));
            Add(d, new BooleanParameter("Calculate Climits Fail", false));
            Add(d, new StringParameter("Normal16qamTailBits1", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Normal16qamTailBits2", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Normal32qamTailBits1", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Normal32qamTailBits2", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("HsrQpskTailBits1", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("HsrQpskTailBits2", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Hsr16qamTailBits1", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Hsr16qamTailBits2", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Hsr32qamTailBits1", "000")) .MaximumLength = 3;
            Add(d, new StringParameter("Hsr32qamTailBits2", "000")) .MaximumLength = 3;
            Add(d, new EnumParameter<RadioDevice>("Radio Device", RadioDevice.Ms));
            Add(d, new BooleanParameter("Average State", false));
            Add(d, new IntParameter("Average Number", 10, 0, 100000));
            Add(d, new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exponential));
            Add(d, new IntParameter("PvT_CaptureNumFrames", 1, 0, 100000));
            Add(d, new EnumParameter("PvT_BurstSync", typeof(GsmBurstSyncType), GsmBurstSyncType.TrainingSeq));
            Add(d, new IntParameter("PvT_BurstWidthInSymbol", 147, 0, 100000));
            Add(d, new EnumParameterArray("PvT_PowerRefArray", Regions, typeof(PvTRegion), PvTRegion.A));
            Add(d, new EnumParameterArray("PvT_TimeRefArray", Regions, typeof(TimeRefType), TimeRefType.Trigger));
            Add(d, new BooleanParameter("m_isPausing", false));
            Add(d, new SAListParameter<float>("PVT_RfEnvelopeTrace"));
            Add(d, new SAListParameter<float>("PVT_MaxHoldTrace"));
            Add(d, new SAListParameter<float>("PVT_MinHoldTrace"));
            Add(d, new SAListParameter<float>("PVT_UpperLimitMaskTrace"));
            Add(d, new SAListParameter<float>("PVT_LowerLimitMaskTrace"));
            Add(d, new FrequencyParameter("PVT_IFBW", 500e3, 0, 100e9));
            Add(d, new IntParameter("PVT_ActualAcqPoints", 1000, 0, 100000));
            Add(d, new TimeParameter("PVT_SampleInterval", 1.2e-6, -1, 1));
            Add(d, new BooleanParameter("DirtyMarker", false));
            Add(d, new TimeParameter("PVT_XRefLevel_RfEnv", 0, -1, 1));
            Add(d, new TimeParameter("PVT_XScalePerDiv_RfEnv", 0.12e-3, -1, 1));
            Add(d, new EnumParameter("PVT_XRefPosition_RfEnv", typeof(XRefPosition), XRefPosition.Left));
            Add(d, new AmplitudeParameter("PVT_YRefLevel_RfEnv", 10, -200, 100));
            Add(d, new RelativeAmplitudeParameter("YScalePerDiv", 10, -200, 200));
            Add(d, new EnumParameter("PVT_YRefPosition_RfEnv", typeof(YRefPosition), YRefPosition.Top));
            Add(d, new BooleanParameter("PVT_YAutoScale_RfEnv", false));
            Add(d, new BooleanParameter("PVT_XAutoScale_RfEnv", false));
            Add(d, new TimeParameter("PVT_StartTime", 0, -1, 1));
            Add(d, new TimeParameter("PVT_StopTime", 1.2e-3, -1, 1));
            Add(d, new IntParameterArray("ReferenceTo", Markers, 0, 0, 1000));
            Add(d, new EnumParameter("PVT_IFFilterShape", typeof(RBWType), RBWType.Gaussian));
            Add(d, new BooleanParameter("PVT_AllowToShowLimitMask", true));
            Add(d, new IntParameter("PVT_FirstBurstStartPoint", 0, 0, 100000));
            Add(d, new BooleanParameter("PVT_GsmValidBurstFound", false));
            Add(d, new DoubleParameterArray("MarkerYValue", Markers, 0, -1e12, 1e12));
            Add(d, new EnumParameter("GsmPvtAvgRefPowerCalcMode", typeof(GsmPvtAvgRefPowerCalcMode), GsmPvtAvgRefPowerCalcMode.Average));
            Add(d, new BooleanParameter("PvT_MaskRefPowerAuto", true));
            Add(d, new DoubleParameter("PvT_MaskRefPower", 0, -1e6, 1e6));
            Add(d, new DoubleParameter("PvT_MaskRefOffset", 0, -1e6, 1e6));
            Add(d, new EnumParameter("PvT_RegionSelection", typeof(PvTRegion), PvTRegion.A));
            Add(d, new EnumParameterArray("PvT_UpperFailConditionArray_BS", Regions, typeof(AbsRelAndOrType), AbsRelAndOrType.Absolute));
            Add(d, new EnumParameterArray("PvT_UpperFailConditionArray_MS", Regions, typeof(AbsRelAndOrType), AbsRelAndOrType.Absolute));
            Add(d, new TimeParameter("PVT_FirstErrorTime", 0, -999, 1));
            Add(d, new IntParameter("PwrCtrlLvl", 0, 0, 100000));
            Add(d, new BooleanParameter("PwrCtrlLvlStateAutorange", true));
            Add(d, new IntParameter("TimeSlot", 0, 0, 100000));
            Add(d, new BooleanParameter("TimeSlotStateOn", false));
            Add(d, new IntParameter("PVT_AutoPowerCtrlLvl", 0, 0, 100000));
            Add(d, new EnumParameterArray("PVT_GsmBurstModeArray", Slots, typeof(GsmBurstMode), GsmBurstMode.GMSK));
            Add(d, new EnumParameter("HsrPulseShapeFilter", typeof(GsmHsrPulseShapeFilter), GsmHsrPulseShapeFilter.Wide));
            Add(d, new BooleanParameter("PVT_GsmIsLastSlotValid", false));
            Add(d, new IntParameter("PVT_SelectedSlotIndex", 0, 0, 100000));
            Add(d, new SAListParameter<double>("PVT_AvgPwrAbsTrace"));
            Add(d, new SAListParameter<double>("PVT_AvgPwrRelTrace"));
            Add(d, new SAListParameter<double>("PVT_MaxPkPwrAbsTrace"));
            Add(d, new SAListParameter<double>("PVT_MaxPkPwrRelTrace"));
            Add(d, new SAListParameter<double>("PVT_MinPkPwrAbsTrace"));
            Add(d, new SAListParameter<double>("PVT_MinPkPwrRelTrace"));
            Add(d, new SAListParameter<double>("PVT_RelToUpperLimitTrace"));
            Add(d, new SAListParameter<double>("PVT_RelToLowerLimitTrace"));
            Add(d, new IntParameter("PVT_NumOfRegionsInTrace", 0, 0, 100000));
            Add(d, new IntParameterArray("PVT_RegionIndexTrace", Regions, 0, 0, 1000));
            Add(d, new IntParameter("PVT_PowerRef", 0, 0, 100000));
            Add(d, new TimeParameter("PVT_FirstBurstWidthTime", 0, -1, 1));
            Add(d, new IntParameter("PVT_FirstErrorPoint", 0, 0, 100000));
            Add(d, new IntParameterArray("PVT_BurstIndexTrace", Regions, 0, 0, 1000));
            Add(d, new BooleanParameterArray("PVT_EnableStateTrace", Regions, false));
            Add(d, new EnumParameterArray("PvT_LowerFailConditionArray_BS", Regions, typeof(AbsRelAndOrType), AbsRelAndOrType.Absolute));
            Add(d, new EnumParameterArray("PvT_LowerFailConditionArray_MS", Regions, typeof(AbsRelAndOrType), AbsRelAndOrType.Absolute));
            Add(d, new BooleanParameterArray("MarkerState", Markers, false));
            Add(d, new EnumParameter("PVT_IFFilterType", typeof(RBWType), RBWType.Gaussian));
            Add(d, new EnumParameter("PvT_ThresholdType", typeof(AbsRelType), AbsRelType.Relative));
            Add(d, new AmplitudeParameter("PvT_AbsAmpThresholdInputBuffer", -50, -200, 100));
            Add(d, new RelativeAmplitudeParameter("PvT_RelAmpThresholdInputBuffer", -30, -200, 200));
            Add(d, new DoubleParameter("PvT_BurstSlopeThreshold", 10, -1e6, 1e6));
            Add(d, new TimeParameter("PvT_BurstSlopeDetectPeriod", 10e-6, -1, 1));
            Add(d, new TimeParameter("PvT_TimeRefOffset", 0, -1, 1));
            Add(d, new BooleanParameter("IFGainAuto", true));
            Add(d, new BooleanParameter("IFGain", false));
            Add(d, new BooleanParameter("PVT_HWVideoDecimationAuto", true));
            Add(d, new IntParameter("PVT_HWVideoDecimation", 1, 0, 100000));
            Add(d, new IntParameter("PVT_PointsInResultTrace", 1000, 0, 100000));
            Add(d, new BooleanParameterArray("PvT_RegionStateArray_BS", Regions, true));
            Add(d, new TimeParameterArray("PvT_StartTimeArray_BS", Regions, 0, -1, 1));
            Add(d, new TimeParameterArray("PvT_StopTimeArray_BS", Regions, 0, -1, 1));
            Add(d, new AmplitudeParameterArray("PvT_UpperAbsStartArray_BS", Regions, 10, -200, 100));
            Add(d, new BooleanParameterArray("PvT_UpperAbsStopAutoArray_BS", Regions, false));
            Add(d, new AmplitudeParameterArray("PvT_UpperAbsStopArray_BS", Regions, 10, -200, 100));
            Add(d, new RelativeAmplitudeParameterArray("PvT_UpperRelStartArray_BS", Regions, 1, -200, 100));
            Add(d, new BooleanParameterArray("PvT_UpperRelStopAutoArray_BS", Regions, false));
            Add(d, new RelativeAmplitudeParameterArray("PvT_UpperRelStopArray_BS", Regions, 1, -200, 100));
            Add(d, new AmplitudeParameterArray("PvT_LowerAbsStartArray_BS", Regions, -80, -200, 100));
            Add(d, new BooleanParameterArray("PvT_LowerAbsStopAutoArray_BS", Regions, false));
            Add(d, new AmplitudeParameterArray("PvT_LowerAbsStopArray_BS", Regions, -80, -200, 100));
            Add(d, new RelativeAmplitudeParameterArray("PvT_LowerRelStartArray_BS", Regions, -30, -200, 100));
            Add(d, new BooleanParameterArray("PvT_LowerRelStopAutoArray_BS", Regions, false));
            Add(d, new RelativeAmplitudeParameterArray("PvT_LowerRelStopArray_BS", Regions, -30, -200, 100));
            Add(d, new BooleanParameterArray("PvT_RegionStateArray_MS", Regions, true));
            Add(d, new TimeParameterArray("PvT_StartTimeArray_MS", Regions, 0, -1, 1));
            Add(d, new TimeParameterArray("PvT_StopTimeArray_MS", Regions, 0, -1, 1));
            Add(d, new AmplitudeParameterArray("PvT_UpperAbsStartArray_MS", Regions, 10, -200, 100));
            Add(d, new BooleanParameterArray("PvT_UpperAbsStopAutoArray_MS", Regions, false));
            Add(d, new AmplitudeParameterArray("PvT_UpperAbsStopArray_MS", Regions, 10, -200, 100));
            Add(d, new RelativeAmplitudeParameterArray("PvT_UpperRelStartArray_MS", Regions, 1, -200, 100));
            Add(d, new BooleanParameterArray("PvT_UpperRelStopAutoArray_MS", Regions, false));
            Add(d, new RelativeAmplitudeParameterArray("PvT_UpperRelStopArray_MS", Regions, 1, -200, 100));
            Add(d, new AmplitudeParameterArray("PvT_LowerAbsStartArray_MS", Regions, -80, -200, 100));
            Add(d, new BooleanParameterArray("PvT_LowerAbsStopAutoArray_MS", Regions, false));
            Add(d, new AmplitudeParameterArray("PvT_LowerAbsStopArray_MS", Regions, -80, -200, 100));
            Add(d, new RelativeAmplitudeParameterArray("PvT_LowerRelStartArray_MS", Regions, -30, -200, 100));
            Add(d, new BooleanParameterArray("PvT_LowerRelStopAutoArray_MS", Regions, false));
            Add(d, new RelativeAmplitudeParameterArray("PvT_LowerRelStopArray_MS", Regions, -30, -200, 100));
            Add(d, new EnumParameter("BurstType", typeof(GsmBurstType), GsmBurstType.Normal));
            Add(d, new EnumParameter("PvT_LimitMaskType", typeof(LimitMaskType), LimitMaskType.Standard));
            Add(d, new FrequencyParameter("PVT_InfoBw", 500e3, 0, 100e9));
            Add(d, new AmplitudeParameter("PVT_YRefLevel_Fall", 10, -200, 100));
            Add(d, new RelativeAmplitudeParameter("PVT_YScalePerDiv_Fall", 10, -200, 200));
            Add(d, new EnumParameter("PVT_YRefPosition_Fall", typeof(YRefPosition), YRefPosition.TOP));
            Add(d, new BooleanParameter("PVT_YAutoScale_Fall", false));
            Add(d, new BooleanParameter("PVT_XAutoScale_Fall", false));
            Add(d, new TimeParameter("PVT_XRefLevel_Fall", 530e-6, -1, 1));
            Add(d, new TimeParameter("PVT_XScalePerDiv_Fall", 10e-6, -1, 1));
            Add(d, new EnumParameter("PVT_XRefPosition_Fall", typeof(XRefPosition), XRefPosition.LEFT));
            // The marker panel's Normal, Delta and Off (in place of the swept SA's marker modes of that name).
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", Markers, typeof(MarkerType), MarkerType.Normal);
            Add(d, new AmplitudeParameter("PVT_YRefLevel_Rise", 10, -200, 100));
            Add(d, new RelativeAmplitudeParameter("PVT_YScalePerDiv_Rise", 10, -200, 200));
            Add(d, new TimeParameter("PVT_XRefLevel_Rise", -20e-6, -1, 1));
            Add(d, new TimeParameter("PVT_XScalePerDiv_Rise", 10e-6, -1, 1));
            Add(d, new EnumParameter("PVT_XRefPosition_Rise", typeof(XRefPosition), XRefPosition.LEFT));
            Add(d, new EnumParameter("PVT_YRefPosition_Rise", typeof(YRefPosition), YRefPosition.TOP));
            Add(d, new BooleanParameter("PVT_YAutoScale_Rise", false));
            Add(d, new BooleanParameter("PVT_XAutoScale_Rise", false));
            Add(d, new EnumParameter("PVT_XRefPosition_Multi", typeof(XRefPosition), XRefPosition.LEFT));
            Add(d, new TimeParameter("PVT_XRefLevel_Multi", 0, -1, 1));
            Add(d, new TimeParameter("PVT_XScalePerDiv_Multi", 0.5e-3, -1, 1));
            Add(d, new AmplitudeParameter("PVT_YRefLevel_Multi", 10, -200, 100));
            Add(d, new RelativeAmplitudeParameter("PVT_YScalePerDiv_Multi", 10, -200, 200));
            Add(d, new EnumParameter("PVT_YRefPosition_Multi", typeof(YRefPosition), YRefPosition.TOP));
            Add(d, new BooleanParameter("PVT_YAutoScale_Multi", false));
            Add(d, new BooleanParameter("PVT_XAutoScale_Multi", false));
            Add(d, new IntParameter("ARFCN", 0, 0, 100000));
            Add(d, new EnumParameter("RadioBand", typeof(GsmRadioBand), GsmRadioBand.Pgsm));
            Add(d, new EnumParameter("BTSType", typeof(GsmBtsType), GsmBtsType.Macro));
            Add(d, new IntParameter("TSC", 0, 0, 100000));
            Add(d, new BooleanParameter("TSCStateAutoDet", true));
            Add(d, new BooleanParameter("IsBandZero", false));
            Add(d, new BooleanParameter("IsAutoRangingEquipped", false));
            Add(d, new BooleanParameter("Microwave Path Control Auto", false));
            Add(d, new BooleanParameter("Internal Preamp", false));
            Add(d, new BooleanParameter("Electrical Atten State", false));
            Add(d, new RelativeAmplitudeParameter("TotalAtten", 0, -200, 200));
            Add(d, new AmplitudeParameter("RangeInDbm", 0, -200, 100));
            Add(d, new OnOffParameter("BBIQ Range Auto", OnOffValue.Off));
            Add(d, new IntParameter("Phase Noise Opt", 0, 0, 100000));
            Add(d, new BooleanParameter("Phase Noise Opt Auto", false));
            Add(d, new BooleanParameter("GateState", false));
            Add(d, new FrequencyParameter("Span", 0, 0, 100e9));
            Add(d, new RelativeAmplitudeParameter("ExtGainBtsDb", 0, -200, 200));
            Add(d, new RelativeAmplitudeParameter("ExtGainMsDb", 0, -200, 200));
            Add(d, new RelativeAmplitudeParameter("ExtGainPreampDb", 0, -200, 200));
            Add(d, new RelativeAmplitudeParameter("BBIQ ExtIGain", 0, -200, 200));
            Add(d, new RelativeAmplitudeParameter("BBIQ ExtQGain", 0, -200, 200));
            Add(d, new RelativeAmplitudeParameter("Electrical Atten", 0, -200, 200));
            Add(d, new OnOffParameter("NoiseCorrections", OnOffValue.Off));
            Add(d, new IntParameter("Average Counter", 0, 0, 100000));
            Add(d, new OnOffParameter("BBIQ Range Auto Shadow", OnOffValue.Off));
            Add(d, new BooleanParameter("BBIQ Range Auto Supported", false));
            Add(d, new OnOffParameter("BBIQ Range QSameAsI", OnOffValue.Off));

            Add(d, new AmplitudeParameter("PVT_CurrentRefPwr", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_AveragedPwr", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_CurrentMaxPwr", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_CurrentMinPwr", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_MaskRefPwrMidamble", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_EstimatedCarrierPwr", 0, -200, 100));
            Add(d, new AmplitudeParameter("PVT_MaskRefPwrTailbits", 0, -200, 100));
            Add(d, new IntParameter("PVT_DetectedTsc", 0, 0, 7));
            Add(d, new EnumParameter("PVT_GsmBurstMode", typeof(GsmBurstMode), GsmBurstMode.GMSK));
            Add(d, new TimeParameter("PVT_MidambleStartTime", 0, -1, 1));
            Add(d, new TimeParameter("PVT_MidambleStopTime", 0, -1, 1));

            // A GSM burst measurement runs free: the swept SA's "Free" trigger reads FreeRun here.
            ((IDataObject)d["TriggerSource"]).Value = TriggerSource.FreeRun;

            // The GSM mask: region A..L start and stop times (s) of a normal burst, useful part in D..F; the lower limit
            // (30 dB under the burst) holds there only, elsewhere it lies 10 dB under the floor, as outside the regions.
            double[] edges = { -28e-6, -18e-6, -10e-6, 0, 10e-6, 532.8e-6, 542.8e-6, 552.8e-6, 562.8e-6, 572.8e-6, 582.8e-6, 592.8e-6, 602.8e-6 };
            foreach (string suffix in new[] { "_BS", "_MS" }) {
                ITimeParameterArray start = (ITimeParameterArray)d["PvT_StartTimeArray" + suffix];
                ITimeParameterArray stop = (ITimeParameterArray)d["PvT_StopTimeArray" + suffix];
                for (int i = 0; i < Regions; i++) {
                    start[i].Value = edges[i];
                    stop[i].Value = edges[i + 1];
                    if (i >= 3 && i <= 5) continue;
                    foreach (string lower in new[] { "PvT_LowerRelStartArray", "PvT_LowerRelStopArray" })
                        ((IDoubleParameterArray)d[lower + suffix])[i].Value = PvTResultsGen.Floor - 10 - PvTResultsGen.BurstLevel;
                }
            }
        }
    }
}
