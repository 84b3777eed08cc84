// Stand-in for the host's LTE measurement help ids.
namespace Agilent.SA.Measurements.Lte {
    public static class LteMeasurementHelpIds {
        public const int SwpLTEUERSWeights_CompenChannelResp = 900000;
        public const int SwpLTEUERSWeights_DisplayMode = 900001;
        public const int SwpLTEUERSWeights_InRealImag = 900002;
        public const int SwpLteLimits_Panel = 900003;
        public const int SwpLtePDCCH_Panel = 900004;
        public const int SwpLtePDCCH_PowerBoost = 900005;
        public const int SwpLtePDCCH_PowerBoostStep = 900006;
        public const int SwpLtePDSCH_SchChAllocConst = 900007;
        public const int SwpLtePDSCH_SchChAutoDetect = 900008;
        public const int SwpLtePDSCH_SchChSubFrame10 = 900009;
        public const int SwpLtePDSCH_SchChSubFrame2 = 900010;
        public const int SwpLtePDSCH_SchChSubFrame3 = 900011;
        public const int SwpLtePDSCH_SchChSubFrame4 = 900012;
        public const int SwpLtePDSCH_SchChSubFrame5 = 900013;
        public const int SwpLtePDSCH_SchChSubFrame6 = 900014;
        public const int SwpLtePDSCH_SchChSubFrame7 = 900015;
        public const int SwpLtePDSCH_SchChSubFrame8 = 900016;
        public const int SwpLtePDSCH_SchChSubFrame9 = 900017;
        public const int SwpLteSFMask_ERunAllowed = 900018;
        public const int SwpLteSFMask_FreqULCenter = 900019;
        public const int SwpLteSFMask_Panel = 900020;
        public const int SwpLteScaleFactors_AutoDetectCtrlChannelLevles = 900021;
        public const int SwpLteScaleFactors_CRS = 900022;
        public const int SwpLteScaleFactors_PCFICH = 900023;
        public const int SwpLteScaleFactors_PSC = 900024;
        public const int SwpLteScaleFactors_Panel = 900025;
        public const int SwpLteScaleFactors_SSC = 900026;
        public const int SwpLteScaleFactors_Schannels = 900027;
        public const int SwpLteSfmFreqLlf = 900028;
    }
}
