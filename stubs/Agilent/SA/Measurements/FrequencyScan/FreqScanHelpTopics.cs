// Stand-in for the host's frequency scan help topic numbers: one number a soft key's help topic.
namespace Agilent.SA.Measurements.FrequencyScan {
    /// <summary>
    /// Gives each frequency scan soft key help topic its own integer constant, numbered one apart
    /// from 48100 through 48118.
    /// </summary>
    public static class FreqScanHelpTopics {
        public const int ContextAttenuationSoftKey = 48100;
        public const int ContextAutoStepSize = 48101;
        public const int ContextAutorangePreampSoftkey = 48102;
        public const int ContextAutorangeSoftkey = 48103;
        public const int ContextDisplayScanTableSoftpanel = 48104;
        public const int ContextDwellTimeSoftKey = 48105;
        public const int ContextInternalPremapBranch = 48106;
        public const int ContextRFInput = 48107;
        public const int ContextRangeOnOffSoftkey = 48108;
        public const int ContextRangePresetBranch = 48109;
        public const int ContextRangeToSASoftkey = 48110;
        public const int ContextResolutionBandwidthSoftKey = 48111;
        public const int ContextScanTableSoftpanel = 48112;
        public const int ContextScanTime = 48113;
        public const int ContextSelectRangeSoftkey = 48114;
        public const int ContextStartFrequencySoftkey = 48115;
        public const int ContextStepSize = 48116;
        public const int ContextStopFrequencySoftkey = 48117;
        public const int ContextSweepPoints = 48118;
    }
}
