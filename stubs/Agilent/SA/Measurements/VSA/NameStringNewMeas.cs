// Stand-in for the host's VSA name strings: the data-dictionary keys of the newer measurement settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringNewMeas {
        public const string AutoFreqPoints = "AutoFreqPoints";
        public const string AvgEnable = "AvgEnable";
        public const string AvgMode = "AvgMode";
        public const string AvgType = "AvgType";
        public const string FftWindowType = "FftWindowType";
        public const string FreqPoints = "FreqPoints";
        public const string FullSpan = "FullSpan";
        public const string PauseResume = "PauseResume";
        public const string RangeInDbm = "RangeInDbm";
        public const string StartFrequency = "StartFrequency";
        public const string StopFrequency = "StopFrequency";
        public const string TriggerExtDelay = "TriggerExtDelay";
        public const string TriggerExtDelayEnable = "TriggerExtDelayEnable";
        public const string TriggerExtHoldoff = "TriggerExtHoldoff";
        public const string TriggerExtHoldoffEnable = "TriggerExtHoldoffEnable";
        public const string TriggerExtHoldoffType = "TriggerExtHoldoffType";
        public const string TriggerExtLevel = "TriggerExtLevel";
        public const string TriggerExtSlope = "TriggerExtSlope";
        public const string TriggerProtChDetDelayEn = "TriggerProtChDetDelayEn";
        public const string TriggerProtEventDelayEn = "TriggerProtEventDelayEn";
        public const string TriggerProtFrameDelayEn = "TriggerProtFrameDelayEn";
        public const string TriggerRefLine = "TriggerRefLine";
        public const string TriggerVidDelay = "TriggerVidDelay";
        public const string TriggerVidDelayEnable = "TriggerVidDelayEnable";
        public const string TriggerVidHoldoff = "TriggerVidHoldoff";
        public const string TriggerVidHoldoffEnable = "TriggerVidHoldoffEnable";
        public const string TriggerVidHoldoffType = "TriggerVidHoldoffType";
        public const string TriggerVidSlope = "TriggerVidSlope";
    }
}
