// Stand-in for the host's 1xEV-DO power vs time parameter names: each constant the name the measurement's dictionary holds the setting or result under.
namespace Agilent.SA.Measurements.PvT1xev {
    public static class Parameters {
        public const string PVT_ActualAcqPoints = "PVT_ActualAcqPoints";
        public const string PVT_AllowToShowBurstSearchThresholdLine = "PVT_AllowToShowBurstSearchThresholdLine";
        public const string PVT_AllowToShowLimitMask = "PVT_AllowToShowLimitMask";
        public const string PVT_BurstSearchThresholdLineState = "PVT_BurstSearchThresholdLineState";
        public const string PVT_IFBW = "PVT_IFBW";
        public const string PVT_IFFilterShape = "PVT_IFFilterShape";
        public const string PVT_LimitMaskState = "PVT_LimitMaskState";
        public const string PVT_LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";
        public const string PVT_MaxHoldState = "PVT_MaxHoldState";
        public const string PVT_MaxHoldTrace = "PVT_MaxHoldTrace";
        public const string PVT_MinHoldState = "PVT_MinHoldState";
        public const string PVT_MinHoldTrace = "PVT_MinHoldTrace";
        public const string PVT_RfEnvelopeTrace = "PVT_RfEnvelopeTrace";
        public const string PVT_SampleInterval = "PVT_SampleInterval";
        public const string PVT_ThresholdTrace = "PVT_ThresholdTrace";
        public const string PVT_UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";
        public const string PVT_XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
        public const string PVT_XRefLevel_RfEnvRegion = "PVT_XRefLevel_RfEnvRegion";
        public const string PVT_XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
        public const string PVT_XRefPosition_RfEnvRegion = "PVT_XRefPosition_RfEnvRegion";
        public const string PVT_XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
        public const string PVT_XScalePerDiv_RfEnvRegion = "PVT_XScalePerDiv_RfEnvRegion";
        public const string PVT_YRefLevel_RfEnvRegion = "PVT_YRefLevel_RfEnvRegion";
        public const string PVT_YRefPosition_RfEnvRegion = "PVT_YRefPosition_RfEnvRegion";
        public const string PVT_YScalePerDiv_RfEnvRegion = "PVT_YScalePerDiv_RfEnvRegion";
        public const string PvT_TimeRefTime = "PvT_TimeRefTime";
        public const string ViewSwitch = "ViewSwitch";
        public const string YRefPosition = "YRefPosition";
        public const string YScalePerDiv = "YScalePerDiv";
    }
}
