// Stand-in for the host's WiMAX OFDMA modulation analysis measurement: its data dictionary (the
// instrument's settings, the WiMAX OFDMA radio profile, and every setup, scale, limit, map, marker
// and result name the WiMAX OFDMA presentation reads), its lock, its result flag and its marker
// data handler.
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public class WimaxOfdmaModAnalysisMeasurement : MeasurementBase, IOfdmaMapChanger {
        /// <summary>The SCPI fetch results the views read by number (19 the averaged spectrum, 20 the waveform, 21 the flatness table).</summary>
        public const int FetchCount = 30;
        private readonly object _syncRoot = new object();
        private readonly WimaxOfdmaModAnalysisMarkerDataHandler _markers;

        public WimaxOfdmaModAnalysisMeasurement() : base("WimaxOfdmaModAnalysis") {
            IDataDictionary d = DataDictionary;
            AddAll(d, new GPSAMeasurement().DataDictionary);
            MonitorSpectrum.MonitorSpecMeasurement.FillWimaxProfiles(d, WimaxOfdmaRadioStandard.WiMAX);
            Enum(d, "TriggerSource", TriggerSource.FreeRun);
            Bool(d, "m_isPausing", false);
            Bool(d, "DirtyMarker", false);
            Put(d, new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Exp));
            d["MeasReadFetch"] = new SAListParameterArray<float>("MeasReadFetch", FetchCount);
            Int(d, "AntennaIndex", 0, 0, 100000);
            Bool(d, "CoupleMarkers", false);
            Floats(d, "DataBurstModFmt");
            Enum(d, "DispInactiveSubchan", InactiveSubchan.Include);
            Enum(d, "DispViewType", ViewType.PolarView);
            Bool(d, "DsipObwLine", false);
            Bool(d, "LimitTest", false);
            Floats(d, "LimitTestDataBurstList");
            Enum(d, "LimitTestFreqErr", LimitTestResult.Pass);
            Enum(d, "LimitTestIqOffset", LimitTestResult.Pass);
            Enum(d, "LimitTestPeakRce", LimitTestResult.Pass);
            Enum(d, "LimitTestPilotRce", LimitTestResult.Pass);
            Enum(d, "LimitTestPreambleErrors", LimitTestResult.Pass);
            Enum(d, "LimitTestRmsRce", LimitTestResult.Pass);
            Enum(d, "LimitTestSpecFlatAbsMax", LimitTestResult.Pass);
            Enum(d, "LimitTestSpecFlatAbsMin", LimitTestResult.Pass);
            Enum(d, "LimitTestSpecFlatDiffMax", LimitTestResult.Pass);
            Enum(d, "LimitTestSpecFlatDiffMin", LimitTestResult.Pass);
            Enum(d, "LimitTestTimeOffset", LimitTestResult.Pass);
            d["MapBurstActualLengthList"] = new ListParameter("MapBurstActualLengthList", typeof(int), null);
            d["MapBurstCollidedSubchList"] = new ListParameter("MapBurstCollidedSubchList", typeof(int), null);
            d["MapBurstCollidedSymbolList"] = new ListParameter("MapBurstCollidedSymbolList", typeof(int), null);
            d["MapBurstIndexList"] = new ListParameter("MapBurstIndexList", typeof(int), null);
            d["MapBurstSubchannelList"] = new ListParameter("MapBurstSubchannelList", typeof(int), null);
            d["MapBurstSymbolList"] = new ListParameter("MapBurstSymbolList", typeof(int), null);
            Int(d, "MapZoneNumSubchannel", 0, 0, 100000);
            Double(d, "MuiAbsLowerMaskStart", 0, -1e6, 1e6);
            Bool(d, "MuiAbsLowerMaskStartState", false);
            Double(d, "MuiAbsLowerMaskStop", 0, -1e6, 1e6);
            Bool(d, "MuiAbsLowerMaskStopAuto", false);
            Enum(d, "MuiAbsOffsetSide", LimitOffsetSide.Both);
            Int(d, "MuiAbsOffsetStart", 0, 0, 100000);
            Bool(d, "MuiAbsOffsetState", false);
            Int(d, "MuiAbsOffsetStop", 0, 0, 100000);
            Rel(d, "MuiAbsUpperMaskStart", 0, -1000, 1000);
            Bool(d, "MuiAbsUpperMaskStartState", false);
            Double(d, "MuiAbsUpperMaskStop", 0, -1e6, 1e6);
            Bool(d, "MuiAbsUpperMaskStopAuto", false);
            Double(d, "MuiDiffLowerMaskStart", 0, -1e6, 1e6);
            Bool(d, "MuiDiffLowerMaskStartState", false);
            Double(d, "MuiDiffLowerMaskStop", 0, -1e6, 1e6);
            Bool(d, "MuiDiffLowerMaskStopAuto", false);
            Enum(d, "MuiDiffOffsetSide", LimitOffsetSide.Both);
            Int(d, "MuiDiffOffsetStart", 0, 0, 100000);
            Bool(d, "MuiDiffOffsetState", false);
            Int(d, "MuiDiffOffsetStop", 0, 0, 100000);
            Double(d, "MuiDiffUpperMaskStart", 0, -1e6, 1e6);
            Bool(d, "MuiDiffUpperMaskStartState", false);
            Double(d, "MuiDiffUpperMaskStop", 0, -1e6, 1e6);
            Bool(d, "MuiDiffUpperMaskStopAuto", false);
            d["MuiSubchGroupBitMask"] = new BooleanParameterArray("MuiSubchGroupBitMask", 6, true);
            Int(d, "PanelDataBurstSelectIndex", 1, 1, 100000);
            Bool(d, "PanelDataBurstSelectState", false);
            Int(d, "ParamRegionIntervalInSymbol", 0, 0, 100000);
            Time(d, "ParamRegionIntervalInTime", 0, -1, 1);
            Time(d, "ParamRegionOffsetInTime", 0, -1, 1);
            Floats(d, "ResAbsSpecFlatnesUpperMaskVec");
            Floats(d, "ResAbsSpecFlatnessLowerMaskVec");
            Floats(d, "ResAbsSpecFlatnessVec");
            Floats(d, "ResActiveBurstIndex");
            Floats(d, "ResBebopBurstPilotPowerV");
            Floats(d, "ResBebopBurstPowerV");
            // The burst of each point, as whole numbers (the views copy them into integer arrays).
            d["ResBebopDataBurstV"] = new SAListParameter<int>("ResBebopDataBurstV");
            Floats(d, "ResBebopEvmBurstV");
            Floats(d, "ResBebopStatePosV");
            Int(d, "ResBebopZoneNumSubcarriers", 0, 0, 100000);
            Int(d, "ResCellId", 0, 0, 100000);
            Amp(d, "ResChannelPower", 0, -250, 250);
            Floats(d, "ResDiffSpecFlatnessLowerMaskVec");
            Floats(d, "ResDiffSpecFlatnessUpperMaskVec");
            Floats(d, "ResDiffSpecFlatnessVec");
            Freq(d, "ResFreqErrorAvg", 0, -1e9, 1e9);
            Freq(d, "ResFreqErrorMax", 0, -1e9, 1e9);
            Freq(d, "ResFreqErrorSD", 0, -1e9, 1e9);
            Rel(d, "ResIqGainImbAvg", 0, -1000, 1000);
            Rel(d, "ResIqGainImbMax", 0, -1000, 1000);
            Double(d, "ResIqOffsetAvg", 0, -1e6, 1e6);
            Double(d, "ResIqOffsetMax", 0, -1e6, 1e6);
            Double(d, "ResIqOffsetSD", 0, -1e6, 1e6);
            Double(d, "ResIqQuadErrAvg", 0, -1e6, 1e6);
            Double(d, "ResIqQuadErrMax", 0, -1e6, 1e6);
            Time(d, "ResIqTimingSkewAvg", 0, -1, 1);
            Time(d, "ResIqTimingSkewMax", 0, -1, 1);
            Int(d, "ResMaxAbsFlatness_Index", 0, -100000, 100000);
            Double(d, "ResMaxAbsFlatness_dBc", 0, -1e6, 1e6);
            Double(d, "ResMaxAbsFlatness_dBm", 0, -1e6, 1e6);
            Int(d, "ResMaxDiffFlatness_Index", 0, -100000, 100000);
            Double(d, "ResMaxDiffFlatness_dB", 0, -1e6, 1e6);
            Int(d, "ResMinAbsFlatness_Index", 0, -100000, 100000);
            Double(d, "ResMinAbsFlatness_dBc", 0, -1e6, 1e6);
            Double(d, "ResMinAbsFlatness_dBm", 0, -1e6, 1e6);
            Int(d, "ResMinDiffFlatness_Index", 0, -100000, 100000);
            Double(d, "ResMinDiffFlatness_dB", 0, -1e6, 1e6);
            Freq(d, "ResOccupiedBw", 0, -1e9, 1e9);
            Double(d, "ResPkEvmAvg", 0, -1e6, 1e6);
            Double(d, "ResPkEvmMax", 0, -1e6, 1e6);
            Double(d, "ResPkEvmSD", 0, -1e6, 1e6);
            Double(d, "ResPkRceAvg", 0, -1e6, 1e6);
            Double(d, "ResPkRceMax", 0, -1e6, 1e6);
            Int(d, "ResPkRcePosCarrMax", 0, -100000, 100000);
            Int(d, "ResPkRcePosSymbMax", 0, -100000, 100000);
            Double(d, "ResPkRceSD", 0, -1e6, 1e6);
            Rel(d, "ResPmblBoostingAvg", 0, -1000, 1000);
            Rel(d, "ResPmblBoostingMax", 0, -1000, 1000);
            Double(d, "ResPmblNumOfErrorsAvg", 0, -1e6, 1e6);
            Int(d, "ResPmblNumOfErrorsMax", 0, 0, 100000);
            Double(d, "ResPmblPcinrR1Avg", 0, -1e6, 1e6);
            Double(d, "ResPmblPcinrR1Max", 0, -1e6, 1e6);
            Double(d, "ResPmblPcinrR1Sd", 0, -1e6, 1e6);
            Double(d, "ResPmblPcinrR3Avg", 0, -1e6, 1e6);
            Double(d, "ResPmblPcinrR3Max", 0, -1e6, 1e6);
            Double(d, "ResPmblPcinrR3Sd", 0, -1e6, 1e6);
            Double(d, "ResPmblRceAvg", 0, -1e6, 1e6);
            Double(d, "ResPmblRceIndBAvg", 0, -1e6, 1e6);
            Double(d, "ResPmblRceIndBMax", 0, -1e6, 1e6);
            Double(d, "ResPmblRceMax", 0, -1e6, 1e6);
            Int(d, "ResPrbsSeed", 0, 0, 100000);
            Bool(d, "ResPrbsSeedDetected", false);
            Double(d, "ResRmsEVMSD", 0, -1e6, 1e6);
            Double(d, "ResRmsEvmAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsEvmMax", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotEvmAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotEvmMax", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotEvmSD", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotRceAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotRceMax", 0, -1e6, 1e6);
            Double(d, "ResRmsPilotRceSD", 0, -1e6, 1e6);
            Double(d, "ResRmsRceAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsRceMax", 0, -1e6, 1e6);
            Double(d, "ResRmsRceSD", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodEvmAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodEvmMax", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodEvmSD", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodRceAvg", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodRceMax", 0, -1e6, 1e6);
            Double(d, "ResRmsUnmodRceSD", 0, -1e6, 1e6);
            Double(d, "ResRssi", 0, -1e6, 1e6);
            Double(d, "ResRssiAvg", 0, -1e6, 1e6);
            Double(d, "ResRssiMax", 0, -1e6, 1e6);
            Double(d, "ResRssiSD", 0, -1e6, 1e6);
            Int(d, "ResSegment", 0, 0, 100000);
            Double(d, "ResSymbClockErrAvg", 0, -1e6, 1e6);
            Double(d, "ResSymbClockErrMax", 0, -1e6, 1e6);
            Double(d, "ResSymbClockErrSD", 0, -1e6, 1e6);
            Floats(d, "ResSymbolErrorVec");
            Floats(d, "ResSymbolPowerInDBMVec");
            Floats(d, "ResSymbolPowerVec");
            Double(d, "ResSyncCorrAvg", 0, -1e6, 1e6);
            Double(d, "ResSyncCorrMax", 0, -1e6, 1e6);
            Double(d, "ResSyncCorrSD", 0, -1e6, 1e6);
            Time(d, "ResTimeOffset", 0, -1, 1);
            Time(d, "ResTimeOffsetAvg", 0, -1, 1);
            Time(d, "ResTimeOffsetMax", 0, -1, 1);
            Time(d, "ResTimeOffsetSD", 0, -1, 1);
            Bool(d, "ResTimeOffsetValid", false);
            Amp(d, "ResTotalPowerAvg", 0, -250, 250);
            Amp(d, "ResTotalPowerMax", 0, -250, 250);
            Amp(d, "ResTotalPowerSD", 0, -250, 250);
            d["SetupAbsSpecLowerMaskState"] = Lists("SetupAbsSpecLowerMaskState", 2);
            Enum(d, "SetupAbsSpecOffset", SpecFlatnessOffset.A);
            d["SetupAbsSpecSide"] = Lists("SetupAbsSpecSide", 2);
            d["SetupAbsSpecStartSubCarrier"] = Lists("SetupAbsSpecStartSubCarrier", 2);
            d["SetupAbsSpecState"] = Lists("SetupAbsSpecState", 2);
            d["SetupAbsSpecStopSubCarrier"] = Lists("SetupAbsSpecStopSubCarrier", 2);
            d["SetupAbsSpecUpperMaskState"] = Lists("SetupAbsSpecUpperMaskState", 2);
            Enum(d, "SetupBurstAnalysisMethod", BurstAnalysisMethod.Auto);
            Enum(d, "SetupBurstMapSelect", BurstMapSelection.AutoDetection);
            Int(d, "SetupCaptureInterval", 0, 0, 100000);
            Str(d, "SetupCustomMapName", "");
            d["SetupDataBurstSelect"] = new ListParameter("SetupDataBurstSelect", typeof(bool), null);
            d["SetupDiffSpecLowerMaskState"] = Lists("SetupDiffSpecLowerMaskState", 2);
            Enum(d, "SetupDiffSpecOffset", SpecFlatnessOffset.NegA);
            d["SetupDiffSpecStartSubCarrier"] = Lists("SetupDiffSpecStartSubCarrier", 2);
            d["SetupDiffSpecState"] = Lists("SetupDiffSpecState", 2);
            d["SetupDiffSpecStopSubCarrier"] = Lists("SetupDiffSpecStopSubCarrier", 2);
            d["SetupDiffSpecUpperMaskState"] = Lists("SetupDiffSpecUpperMaskState", 2);
            Enum(d, "SetupEqualizerTraining", EqualizerTraining.PreambleOnly);
            d["SetupFreqErrLimit"] = new DoubleParameterArray("SetupFreqErrLimit", 3, 2, -1000, 1000);
            d["SetupFreqErrLimitState"] = new BooleanParameterArray("SetupFreqErrLimitState", 3, false);
            Freq(d, "SetupInfoBw", 10e6, 100e3, 40e6);
            Bool(d, "SetupIqMismatchCompensation", false);
            d["SetupIqOffsetLimit"] = new RelativeAmplitudeParameterArray("SetupIqOffsetLimit", 3, -15, -1000, 1000);
            d["SetupIqOffsetLimitState"] = new BooleanParameterArray("SetupIqOffsetLimitState", 3, false);
            Int(d, "SetupMeasOffset", 0, 0, 100000);
            Bool(d, "SetupMultiChannelFilter", false);
            d["SetupPeakRceLimit"] = new DoubleParameterArray("SetupPeakRceLimit", 3, -10, -1000, 1000);
            d["SetupPeakRceLimitState"] = new BooleanParameterArray("SetupPeakRceLimitState", 3, false);
            Int(d, "SetupPermBase", 0, 0, 100000);
            Enum(d, "SetupPilotInRceResult", PilotInRceResult.Include);
            d["SetupPilotRceLimit"] = new DoubleParameterArray("SetupPilotRceLimit", 3, -20, -1000, 1000);
            d["SetupPilotRceLimitState"] = new BooleanParameterArray("SetupPilotRceLimitState", 3, false);
            Bool(d, "SetupPilotTrackAmplitude", false);
            Bool(d, "SetupPilotTrackPhase", false);
            Bool(d, "SetupPilotTrackTiming", false);
            Int(d, "SetupPreambleIndex", 0, 0, 113);
            d["SetupRmsRce16Qam1by2Limit"] = new DoubleParameterArray("SetupRmsRce16Qam1by2Limit", 3, -20.5, -1000, 1000);
            d["SetupRmsRce16Qam3by4Limit"] = new DoubleParameterArray("SetupRmsRce16Qam3by4Limit", 3, -24, -1000, 1000);
            d["SetupRmsRce64Qam1by2Limit"] = new DoubleParameterArray("SetupRmsRce64Qam1by2Limit", 3, -26, -1000, 1000);
            d["SetupRmsRce64Qam2by3Limit"] = new DoubleParameterArray("SetupRmsRce64Qam2by3Limit", 3, -28, -1000, 1000);
            d["SetupRmsRce64Qam3by4Limit"] = new DoubleParameterArray("SetupRmsRce64Qam3by4Limit", 3, -30, -1000, 1000);
            d["SetupRmsRceCompositeLimit"] = new DoubleParameterArray("SetupRmsRceCompositeLimit", 3, -30, -1000, 1000);
            d["SetupRmsRceCompositeLimitState"] = new BooleanParameterArray("SetupRmsRceCompositeLimitState", 3, false);
            d["SetupRmsRceLimitState"] = new BooleanParameterArray("SetupRmsRceLimitState", 3, false);
            d["SetupRmsRceQpsk1by2Limit"] = new DoubleParameterArray("SetupRmsRceQpsk1by2Limit", 3, -15, -1000, 1000);
            d["SetupRmsRceQpsk3by4Limit"] = new DoubleParameterArray("SetupRmsRceQpsk3by4Limit", 3, -18, -1000, 1000);
            Time(d, "SetupSamplingInterval", 0, -1, 1);
            Int(d, "SetupScpiNumberOfBursts", 0, 0, 100000);
            Enum(d, "SetupSingleBurstModTypeBs", SingleBurstModType.QPSK1By2);
            Enum(d, "SetupSingleBurstModTypeMs", SingleBurstModType.QPSK1By2);
            Enum(d, "SetupSingleBurstShapeBs", SingleBurstShape.SingleSymbol);
            Enum(d, "SetupSingleBurstShapeMs", SingleBurstShape.SingleSymbol);
            Int(d, "SetupSingleBurstSubChanIntervalBs", 4, 0, 100000);
            Int(d, "SetupSingleBurstSubChanIntervalMs", 4, 0, 100000);
            Int(d, "SetupSingleBurstSubChanOffsetBs", 0, 0, 100000);
            Int(d, "SetupSingleBurstSubChanOffsetMs", 0, 0, 100000);
            Int(d, "SetupSingleBurstSymbolIntervalBs", 2, 0, 100000);
            Int(d, "SetupSingleBurstSymbolIntervalMs", 3, 0, 100000);
            Int(d, "SetupSingleBurstSymbolOffsetBs", 0, 0, 100000);
            Int(d, "SetupSingleBurstSymbolOffsetMs", 0, 0, 100000);
            Enum(d, "SetupSpecFlatnessMeasInterval", SpecFlatnessMeasInterval.All);
            Enum(d, "SetupSpectrumInvertion", SpectrumInversion.Normal);
            d["SetupSubChanGroupBitMask"] = new ListParameter("SetupSubChanGroupBitMask", typeof(bool), null);
            Double(d, "SetupSymbolTimingAdjust", 0, -1e6, 1e6);
            d["SetupTimeOffsetLimit"] = new TimeParameterArray("SetupTimeOffsetLimit", 3, 1e-6, -1, 1);
            d["SetupTimeOffsetLimitState"] = new BooleanParameterArray("SetupTimeOffsetLimitState", 3, false);
            Enum(d, "SetupUniformZoneModTypeBs", SingleBurstModType.QPSK1By2);
            Enum(d, "SetupUniformZoneModTypeMs", SingleBurstModType.QPSK1By2);
            Bool(d, "SetupUseDefinedBoostingLevel", false);
            Bool(d, "SetupUseEqSmoothing", false);
            Int(d, "SetupZoneInterval", 0, 0, 100000);
            Bool(d, "SetupZoneIntervalAuto", false);
            Int(d, "SetupZoneNumber", 1, 1, 8);
            Int(d, "SetupZoneOffset", 0, 0, 100000);
            Bool(d, "SetupZoneOffsetAuto", false);
            Double(d, "WimaxOfdmaDownlinkRatio", 60, -1e6, 1e6);
            Int(d, "WimaxOfdmaFFTSize", 1024, 0, 100000);
            Time(d, "WimaxOfdmaFrameDuration", 5e-3, -1, 1);
            Bool(d, "XAutoScalingAbsFlatness", false);
            Bool(d, "XAutoScalingDiffFlatness", false);
            Bool(d, "XAutoScalingErrVsSubcarr", false);
            Bool(d, "XAutoScalingErrVsSymbol", false);
            Bool(d, "XAutoScalingPowerVsSubcarr", false);
            Bool(d, "XAutoScalingPowerVsSymbol", false);
            Bool(d, "XAutoScalingPowerVsTime", false);
            Time(d, "XMaximumPowerVsTime", 5e-3, -1, 1);
            Time(d, "XMinimumPowerVsTime", 0, -1, 1);
            Enum(d, "XRefPositionAbsFlatness", XRefPositionIQ.Left);
            Enum(d, "XRefPositionDiffFlatness", XRefPositionIQ.Left);
            Enum(d, "XRefPositionErrVsSubcarr", XRefPositionIQ.Left);
            Enum(d, "XRefPositionErrVsSymbol", XRefPositionIQ.Left);
            Enum(d, "XRefPositionPowerVsSubcarr", XRefPositionIQ.Left);
            Enum(d, "XRefPositionPowerVsSymbol", XRefPositionIQ.Left);
            Enum(d, "XRefPositionPowerVsTime", XRefPositionIQ.Left);
            Double(d, "XRefValueAbsFlatness", -420, -1e6, 1e6);
            Double(d, "XRefValueDiffFlatness", -420, -1e6, 1e6);
            Double(d, "XRefValueErrVsSubcarr", -420, -1e6, 1e6);
            Double(d, "XRefValueErrVsSymbol", 0, -1e6, 1e6);
            Double(d, "XRefValuePowerVsSubcarr", -420, -1e6, 1e6);
            Double(d, "XRefValuePowerVsSymbol", 0, -1e6, 1e6);
            Time(d, "XRefValuePowerVsTime", 0, -1, 1);
            Double(d, "XScaleDivAbsFlatness", 84, 0.1, 1e6);
            Double(d, "XScaleDivDiffFlatness", 84, 0.1, 1e6);
            Double(d, "XScaleDivErrVsSubcarr", 84, 0.1, 1e6);
            Double(d, "XScaleDivErrVsSymbol", 10, 0.1, 1e6);
            Double(d, "XScaleDivPowerVsSubcarr", 84, 0.1, 1e6);
            Double(d, "XScaleDivPowerVsSymbol", 10, 0.1, 1e6);
            Time(d, "XScaleDivPowerVsTime", 500e-6, 1e-9, 1);
            Bool(d, "YAutoScalingAbsoluteFlatness", false);
            Bool(d, "YAutoScalingAbsolutePowerVsSpectrum", false);
            Bool(d, "YAutoScalingAbsolutePowerVsTime", false);
            d["YAutoScalingAbsolutePowerVsTimeSpectrum"] = new BooleanParameterArray("YAutoScalingAbsolutePowerVsTimeSpectrum", 2, false);
            Bool(d, "YAutoScalingDifferentialFlatness", false);
            Bool(d, "YAutoScalingLinErrVsSubcarr", false);
            Bool(d, "YAutoScalingLinErrVsSymbol", false);
            Bool(d, "YAutoScalingLogErrVsSubcarr", false);
            Bool(d, "YAutoScalingLogErrVsSymbol", false);
            Bool(d, "YAutoScalingPowerVsSubcarr", false);
            Bool(d, "YAutoScalingPowerVsSymbol", false);
            Enum(d, "YRefPositionAbsoluteFlatness", YRefPosition.Top);
            Enum(d, "YRefPositionAbsolutePowerVsSpectrum", YRefPosition.Top);
            Enum(d, "YRefPositionAbsolutePowerVsTime", YRefPosition.Top);
            d["YRefPositionAbsolutePowerVsTimeSpectrum"] = new EnumParameterArray("YRefPositionAbsolutePowerVsTimeSpectrum", 2, typeof(YRefPosition), YRefPosition.Top);
            Enum(d, "YRefPositionDifferentialFlatness", YRefPosition.Top);
            Enum(d, "YRefPositionLinErrVsSubcarr", YRefPosition.Top);
            Enum(d, "YRefPositionLinErrVsSymbol", YRefPosition.Top);
            Enum(d, "YRefPositionLogErrVsSubcarr", YRefPosition.Top);
            Enum(d, "YRefPositionLogErrVsSymbol", YRefPosition.Top);
            Enum(d, "YRefPositionPowerVsSubcarr", YRefPosition.Top);
            Enum(d, "YRefPositionPowerVsSymbol", YRefPosition.Top);
            Rel(d, "YRefValueAbsoluteFlatness", 10, -1000, 1000);
            Amp(d, "YRefValueAbsolutePowerVsSpectrum", 0, -250, 250);
            Amp(d, "YRefValueAbsolutePowerVsTime", 0, -250, 250);
            d["YRefValueAbsolutePowerVsTimeSpectrum"] = new AmplitudeParameterArray("YRefValueAbsolutePowerVsTimeSpectrum", 2, 0, -250, 250);
            Rel(d, "YRefValueDifferentialFlatness", 1, -1000, 1000);
            Double(d, "YRefValueLinErrVsSubcarr", 20, -1e6, 1e6);
            Double(d, "YRefValueLinErrVsSymbol", 20, -1e6, 1e6);
            Rel(d, "YRefValueLogErrVsSubcarr", 0, -1000, 1000);
            Rel(d, "YRefValueLogErrVsSymbol", 0, -1000, 1000);
            Amp(d, "YRefValuePowerVsSubcarr", 0, -250, 250);
            Amp(d, "YRefValuePowerVsSymbol", 0, -250, 250);
            Rel(d, "YScaleDivAbsoluteFlatness", 2, 0.01, 100);
            Rel(d, "YScaleDivAbsolutePowerVsSpectum", 10, 0.1, 20);
            Rel(d, "YScaleDivAbsolutePowerVsTime", 10, 0.1, 20);
            d["YScaleDivAbsolutePowerVsTimeSpectrum"] = new RelativeAmplitudeParameterArray("YScaleDivAbsolutePowerVsTimeSpectrum", 2, 10, 0.1, 20);
            Rel(d, "YScaleDivDifferentialFlatness", 0.2, 0.01, 100);
            Double(d, "YScaleDivLinErrVsSubcarr", 2, 0.01, 100);
            Double(d, "YScaleDivLinErrVsSymbol", 2, 0.01, 100);
            Rel(d, "YScaleDivLogErrVsSubcarr", 5, 0.01, 100);
            Rel(d, "YScaleDivLogErrVsSymbol", 5, 0.01, 100);
            Rel(d, "YScaleDivPowerVsSubcarr", 10, 0.1, 20);
            Rel(d, "YScaleDivPowerVsSymbol", 10, 0.1, 20);
            Enum(d, "YScaleTypeErrVsSubcarrier", ScaleType.Log);
            Enum(d, "YScaleTypeErrVsSymbol", ScaleType.Log);
            Bool(d, "_EnforceAutoAtten", false);

            // The burst map in use (detected) and the custom one (Manual...): maps, their zones and the zones' bursts, one list a field.
            foreach (string prefix in new[] { "", "Manual" }) {
                Int(d, prefix + "DemodOfdmaMap_Count", 0, 0, 16);
                Str(d, prefix + "DemodOfdmaMap_Name", "");
                Bool(d, prefix + "DemodOfdmaMap_AutoDetect", prefix == "");
                foreach (string link in new[] { "DL", "UL" })
                    foreach (string field in MapFields)
                        d[prefix + "DemodOfdmaMap_" + link + "_" + field] = new ListParameter(prefix + "DemodOfdmaMap_" + link + "_" + field, typeof(object), null);
            }

            // Markers.
            const int markers = WimaxOfdmaModAnalysisMarkerDataHandler.MARKER_NUM;
            Int(d, "SelectedMarker", 1, 1, markers);
            d["MarkerState"] = new BooleanParameterArray("MarkerState", markers, false);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", markers, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.NormalMarker);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", markers, typeof(MarkerTrace), MarkerTrace.Constellation);
            d["MarkerXValue"] = new DoubleParameterArray("MarkerXValue", markers, 0, -1e6, 1e6);
            d["MarkerXPosition"] = new DoubleParameterArray("MarkerXPosition", markers, 0, 0, 1e6);
            d["MarkerYValue"] = Lists("MarkerYValue", markers);
            d["ReferenceTo"] = new IntParameterArray("ReferenceTo", markers, 2, 1, markers);
            WimaxOfdmaResults.Fill(d);
            _markers = new WimaxOfdmaModAnalysisMarkerDataHandler(d, Trace);
            WimaxOfdmaBurstMap.Attach(d, FireAutoDetection);
            WimaxOfdmaSettings.CoupleFlatnessLimits(d);
            RememberPresets();
            Measure();
            WimaxOfdmaResults.Watch(d, Measure);
        }

        /// <summary>Set when a new result is there; the views clear it once drawn.</summary>
        public bool IsResultsUpdated { get; set; }

        public object SyncRoot { get { return _syncRoot; } }

        public WimaxOfdmaModAnalysisMarkerDataHandler MarkerDataHandler { get { return _markers; } }

        /// <summary>The fields of a map's zones and bursts, each a list (the uplink's Gap, PilotPattern and StcMode, the downlink's IDCellCouple, PrbsID, UseAllSC, StcType and StcMatrix are read on one link only).</summary>
        private static readonly string[] MapFields = { "ZoneCount", "BurstCount", "ZoneActive", "AmcType", "IDCell", "IDCellCouple", "Gap", "Len", "Locked", "ZoneName", "PrbsID", "SymOffset", "UseAllSC", "WrapType", "ZoneType", "StcType", "StcMatrix", "StcMode", "PilotPattern", "BurstActive", "AllocType", "Boost", "BurstType", "ColorIndex", "ModType", "ModTypeWithRate", "BurstName", "SubchannelOffset", "SubchannelInterval", "SymbolOffset", "SymbolInterval" };

        /// <summary>Raised when the zone and burst map in use has changed.</summary>
        public event EventHandler OfdmaMapUpdated;

        /// <summary>Detects the map again: the detected map is the one the signal carries.</summary>
        public void FireAutoDetection() {
            WimaxOfdmaBurstMap.Detect(DataDictionary);
            IsResultsUpdated = true;
            OfdmaMapUpdated?.Invoke(this, EventArgs.Empty);
        }

        private static void Floats(IDataDictionary d, string name) { d[name] = new SAListParameter<float>(name); }

        /// <summary>The values of a marker's trace.</summary>
        private float[] Trace(MarkerTrace trace) {
            return WimaxOfdmaResults.Trace(DataDictionary, trace);
        }

        /// <summary>One measurement of the signal from the present settings; the views draw its results.</summary>
        public void Measure() {
            lock (_syncRoot) {
                WimaxOfdmaResults.Compute(DataDictionary);
                IsResultsUpdated = true;
            }
        }
    }
}
