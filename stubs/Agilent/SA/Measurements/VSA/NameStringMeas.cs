// Stand-in for the host's VSA name strings: the data-dictionary keys of the measurement settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringMeas {
        public const string AverageFast = "AverageFast";
        public const string AverageType = "AverageType";
        public const string AverageUpdate = "AverageUpdate";
        public const string AverageUpdateIsCnt = "AverageUpdateIsCnt";
        public const string DisplayLayout = "DisplayLayout";
        public const string GateDelay = "GateDelay";
        public const string GateEnable = "GateEnable";
        public const string GateLength = "GateLength";
        public const string InputCenter = "InputCenter";
        public const string InputCenterStep = "InputCenterStep";
        public const string InputCenterStepAuto = "InputCenterStepAuto";
        public const string InputSpan = "InputSpan";
        public static readonly string[] LimVisibleArray = MeasUtil.Keys("LimVisibleArray", 6);
        public const string NumberOfAverages = "NumberOfAverages";
        public static readonly string[] ObwThresholdArray = MeasUtil.Keys("ObwThresholdArray", 6);
        public static readonly string[] ObwThresholdOnArray = MeasUtil.Keys("ObwThresholdOnArray", 6);
        public static readonly string[] ObwVisibleArray = MeasUtil.Keys("ObwVisibleArray", 6);
        public const string OverlapAverageMaxPercentage = "OverlapAverageMaxPercentage";
        public const string OverlapMaxPercentage = "OverlapMaxPercentage";
        public const string RbwType = "RbwType";
        public const string ResBW = "ResBW";
        public const string SigTrk = "SigTrk";
        public const string TimeMainLength = "TimeMainLength";
        public const string TriggerDelay = "TriggerDelay";
        public const string TriggerMagLevel = "TriggerMagLevel";
        public const string TriggerType = "TriggerType";
        public const string UserCalConstsOn = "UserCalConstsOn";
        public const string XCenterFreq = "XCenterFreq";
    }
}
