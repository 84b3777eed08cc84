/*
 * Holds integer help-map identifiers as internal compile-time constants, grouped under comments by
 * the menu or button set they belong to. The class has no methods and no instance state, so code
 * in the same assembly reads each value directly as HelpMapList.Name. Because the members are
 * const, each value is copied into the calling code when it is compiled. A change therefore takes
 * effect only where that code is rebuilt. Many names share one value, so a number cannot be mapped
 * back to a single name.
 */
namespace Agilent.SA.Measurements.PowerStep
{
    ///<summary>
    ///Store Id value of WND_MAP_IDs in HelpMap.cs
    ///</summary>
    internal class HelpMapList
    {
        //---Menu - BasicSetting.cs
        internal const int MenuXScaleID = 16066;
        /// <summary>
        /// MenuYScaleRfEnvID and MenuYScalePhaseErrID both hold 16067, so the two Y-scale menus
        /// resolve to the same help entry.
        /// </summary>
        internal const int MenuYScaleRfEnvID = 16067;
        internal const int MenuYScalePhaseErrID = 16067;
        /// <summary>
        /// 16069 is reused by both attenuation buttons, and 16071 below by both internal-preamp
        /// buttons, so each menu and its buttons share one entry.
        /// </summary>
        internal const int MenuAttenuationID = 16069;
        internal const int MenuInternalPreampID = 16071;
        /// <summary>
        /// MenuViewDisplayID and MenuDisplayID both hold 16072.
        /// </summary>
        internal const int MenuViewDisplayID = 16072;
        internal const int MenuDisplayID = 16072;
        internal const int MenuScrollID = 16075;
        internal const int MenuTraceDetectorID = 16083;
        internal const int MenuBwID = 16076;
        /// <summary>
        /// MenuInfoBwControlID and MenuFilterTypeID hold 16022, the same value as BtnFilterTypeID
        /// and the Gaussian and Flattop selection buttons.
        /// </summary>
        internal const int MenuInfoBwControlID = 16022;
        internal const int MenuFilterTypeID = 16022;
        //---Menu - AdvancedSetting.cs
        internal const int MenuMeasSetupID = 16077;
        internal const int MenuPrachMeasSetupID = 16077;
        /// <summary>
        /// 16023 is also held by BtnMeasTypeID and the three BtnSelect measurement-type buttons.
        /// </summary>
        internal const int MenuMeasTypeID = 16023;
        internal const int MenuSlotPowerID = 16092;
        internal const int MenuPrachPowerID = 16084;
        internal const int MenuSlotPhaseID = 16029;
        internal const int MenuMeasMethodID = 16036;
        internal const int MenuRrcFilterID = 16037;
        internal const int MenuCaptureIntervalID = 16040;
        internal const int MenuIfGainID = 16078;
        internal const int MenuAdvancedID = 16080;
        internal const int MenuSlotFormatID = 16024;
        internal const int MenuSymbolBoundaryID = 16043;
        internal const int MenuSweepControlID = 16081;
        //---Menu - Marker.cs
        internal const int MenuMarkerID = 16087;
        internal const int MenuSelectMarkerID = 16088;
        internal const int MenuMarkerPropertiesID = 16089;
        internal const int MenuMarkerRelativeToID = 16060;
        internal const int MenuMarkerTraceID = 16061;
        internal const int MenuMarkerToID = 16085;
        internal const int MenuMarkerFunctionID = 16086;

        //---Button - BasicSetting.cs
        internal const int BtnXRefValueID = 16001;
        internal const int BtnXScaleDivID = 16002;
        internal const int BtnXRefPosID = 16003;
        internal const int BtnXAutoScaleID = 16004;
        internal const int BtnYRfEnvRefValueID = 16068;
        internal const int BtnYRfEnvAttenuationID = 16069;
        internal const int BtnYRfEnvScaleDivID = 16070;
        /// <summary>
        /// 3017 and 3020 are the only values here outside the 16000 range. The phase-error
        /// preselector buttons use 16000 instead.
        /// </summary>
        internal const int BtnYRfEnvPreselCenterID = 3017;
        internal const int BtnYRfEnvPreselAdjustID = 3020;
        internal const int BtnYRfEnvIntPreampID = 16071;
        /// <summary>
        /// The RF-envelope and phase-error reference-position and auto-scale buttons share 16009
        /// and 16010 in pairs.
        /// </summary>
        internal const int BtnYRfEnvRefPosID = 16009;
        internal const int BtnYRfEnvAutoScaleID = 16010;
        internal const int BtnYPhaseErrRefValueID = 16006;
        internal const int BtnYPhaseErrAttenuationID = 16069;
        internal const int BtnYPhaseErrScaleDivID = 16008;
        internal const int BtnYPhaseErrPreselCenterID = 16000;
        internal const int BtnYPhaseErrPreselAdjustID = 16000;
        internal const int BtnYPhaseErrIntPreampID = 16071;
        internal const int BtnYPhaseErrRefPosID = 16009;
        internal const int BtnYPhaseErrAutoScaleID = 16010;
        internal const int BtnSelectPowerGraphID = 16094;
        internal const int BtnSelectPhaseGraphID = 16095;
        internal const int BtnSlotNumberID = 16013;
        internal const int BtnChipPhaseTraceID = 16014;
        /// <summary>
        /// BtnScrollID and BtnPrevPageID both hold 16015. The paging buttons after them run
        /// consecutively from 16016 to 16020.
        /// </summary>
        internal const int BtnScrollID = 16015;
        internal const int BtnPrevPageID = 16015;
        internal const int BtnNextPageID = 16016;
        internal const int BtnScrollUpID = 16017;
        internal const int BtnScrollDownID = 16018;
        internal const int BtnFirstPageID = 16019;
        internal const int BtnLastPageID = 16020;
        internal const int BtnInfoBwID = 16021;
        /// <summary>
        /// BtnInfoBwControlID holds 16000 while MenuInfoBwControlID holds 16022, so the menu and
        /// the button resolve to different entries.
        /// </summary>
        internal const int BtnInfoBwControlID = 16000;
        internal const int BtnFilterTypeID = 16022;
        internal const int BtnSelectGaussianID = 16022;
        internal const int BtnSelectFlattopID = 16022;
        //---Button - AdvancedSetting.cs
        internal const int BtnMeasTypeID = 16023;
        /// <summary>
        /// 16000 is shared by these three measurement buttons, BtnInfoBwControlID and both
        /// phase-error preselector buttons.
        /// </summary>
        internal const int BtnSlotPowerMeasID = 16000;
        internal const int BtnPrachPowerMeasID = 16000;
        internal const int BtnSlotPhaseMeasID = 16000;
        internal const int BtnMeasMethodID = 16036;
        internal const int BtnRrcFilterID = 16037;
        internal const int BtnCaptureIntervalID = 16040;
        internal const int BtnScrambleCodeID = 16042;
        internal const int BtnIfGainID = 16078;
        internal const int BtnMeasPresetID = 16054;
        internal const int BtnAdvancedID = 16080;
        internal const int BtnSelectSlotPowerID = 16023;
        internal const int BtnSelectPrachPowerID = 16023;
        internal const int BtnSelectSlotPhaseID = 16023;
        internal const int BtnSlotFormatID = 16024;
        internal const int BtnSyncStartSlotID = 16025;
        internal const int BtnSlotOffsetID = 16026;
        internal const int BtnMeasDelayID = 16027;
        internal const int BtnMeasIntvlID = 16028;
        internal const int BtnPcgLengthID = 16082;
        internal const int BtnSymbolBoundaryID = 16043;
        /// <summary>
        /// Auto and manual slot-format selection share 16024 with MenuSlotFormatID and
        /// BtnSlotFormatID.
        /// </summary>
        internal const int BtnSfSelectAutoID = 16024;
        internal const int BtnSfSelectID = 16024;
        internal const int BtnPreambleSignatureID = 16030;
        internal const int BtnPrachNoiseFloorID = 16053;
        internal const int BtnPreambleLengthID = 16032;
        internal const int BtnMessageLengthID = 16033;
        internal const int BtnMeasOffsetID = 16034;
        internal const int BtnOffPowerIntvlID = 16035;
        /// <summary>
        /// Both selection buttons share 16036 with the measurement-method menu and button.
        /// </summary>
        internal const int BtnSelectChipPowerID = 16036;
        internal const int BtnSelectWaveformID = 16036;
        /// <summary>
        /// Auto selection has its own value, 16038, while On and Off share 16039.
        /// </summary>
        internal const int BtnRrcFilterSelectAutoID = 16038;
        internal const int BtnRrcFilterSelectOnID = 16039;
        internal const int BtnRrcFilterSelectOffID = 16039;
        /// <summary>
        /// All four frame-count buttons share 16040 with the capture-interval menu and button.
        /// </summary>
        internal const int Btn1FrameID = 16040;
        internal const int Btn2FrameID = 16040;
        internal const int Btn4FrameID = 16040;
        internal const int Btn8FrameID = 16040;
        internal const int BtnIfGainAutoID = 16049;
        internal const int BtnIfGainSelectID = 16050;
        internal const int BtnFilterAlphaID = 16051;
        internal const int BtnChipRateID = 16052;
        /// <summary>
        /// Auto and custom symbol-boundary selection share 16043 with the symbol-boundary menu and
        /// button.
        /// </summary>
        internal const int BtnSymbolBoundaryAutoID = 16043;
        internal const int BtnSymbolBoundaryCustomID = 16043;
        //---Button - CaptureTime
        internal const int BtnPauseResumeID = 16079;
        //---Button - Marker.cs
        internal const int BtnSelectMarkerID = 16088;
        /// <summary>
        /// The normal, delta and off marker modes all resolve to 16056.
        /// </summary>
        internal const int BtnMarkerSelectNormalID = 16056;
        internal const int BtnMarkerSelectDeltaID = 16056;
        internal const int BtnMarkerSelectOffID = 16056;
        internal const int BtnMarkerPropertiesID = 16089;
        internal const int BtnCoupleMarkersID = 16062;
        internal const int BtnAllMarkerOffID = 16063;
        internal const int BtnMarkerRelativeToID = 16060;
        internal const int BtnMarkerTraceID = 16061;
        /// <summary>
        /// The five trace-selection buttons share 16061 with MenuMarkerTraceID and
        /// BtnMarkerTraceID.
        /// </summary>
        internal const int BtnMarkerTraceSelectRfEnvID = 16061;
        internal const int BtnMarkerTraceSelectSlotPowerID = 16061;
        internal const int BtnMarkerTraceSelectChipPhaseID = 16061;
        internal const int BtnMarkerTraceSelectAvgChipPhaseID = 16061;
        internal const int BtnMarkerTraceSelectPhaseDisconID = 16061;
        /// <summary>
        /// 16096 and 16097 are the highest values in the class and directly follow 16095, held by
        /// BtnSelectPhaseGraphID.
        /// </summary>
        internal const int BtnSlotPhaseMeasIntvl = 16096;
        internal const int BtnSlotPhaseTransientPeriod = 16097;

    }//class HelpMapList
}//namespace Agilent.SA.Measurements.PowerStep
