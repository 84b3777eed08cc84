// Stand-in for the host's LTE parameter names (each the dictionary name).
namespace Agilent.SA.Measurements.Lte {
    public static class LteParams {
        public const string DemodLTEAutoDetectPowerLevels = "DemodLTEAutoDetectPowerLevels";
        public const string DemodLTEAutoDetectPowerLevelsInPowerMode = "DemodLTEAutoDetectPowerLevelsInPowerMode";
        public const string DemodLTEAutoDetectULPowerLevels = "DemodLTEAutoDetectULPowerLevels";
        public const string DemodLTERbAutoDetectEnabled = "DemodLTERbAutoDetectEnabled";
        public const string DemodLTERbAutoDetectMode = "DemodLTERbAutoDetectMode";
        public const string DemodLTEUplinkExcludeAll = "DemodLTEUplinkExcludeAll";
        public const string DemodLTEUplinkIncludeAll = "DemodLTEUplinkIncludeAll";
        public const string NonAllocInclude = "NonAllocInclude";
    }
}
