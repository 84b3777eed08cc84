// Stand-in for the host's cdma2000 code domain name catalog: the data dictionary names of the
// measurement's settings, results and graphs, each the name under which the measurement stand-ins hold it.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public static class NameStrings {
        public const string ActiveSetThreshold = "ActiveSetThreshold";
        public const string ActiveSetThresholdAuto = "ActiveSetThresholdAuto";
        public const string CapturalInterval = "CapturalInterval";
        public const string ChipRate = "ChipRate";
        public const string CodeLength = "CodeLength";
        public const string CodeNumber = "CodeNumber";
        public const string ContinuousPeakSearch = "ContinuousPeakSearch";
        public const string FakeMarkerTrace = "FakeMarkerTrace";
        public const string GraphCodeDomainError = "GraphCodeDomainError";
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphCompositeMagError = "GraphCompositeMagError";
        public const string GraphCompositePhaseError = "GraphCompositePhaseError";
        public const string GraphCompostieEvm = "GraphCompostieEvm";
        public const string GraphIqMeasuredPolar = "GraphIqMeasuredPolar";
        public const string GraphIqPolar = "GraphIqPolar";
        public const string GraphSlotEvm = "GraphSlotEvm";
        public const string GraphSlotFreqError = "GraphSlotFreqError";
        public const string GraphSlotPeakCde = "GraphSlotPeakCde";
        public const string GraphSymbolEvm = "GraphSymbolEvm";
        public const string GraphSymbolMagError = "GraphSymbolMagError";
        public const string GraphSymbolPhaseError = "GraphSymbolPhaseError";
        public const string GraphSymbolPower = "GraphSymbolPower";
        public const string IqBranch = "IqBranch";
        public const string IsAnyMarkerOn = "IsAnyMarkerOn";
        public const string LongCodeMask = "Long Code Mask";
        public const string MarkerAbsXPosition = "MarkerAbsXPosition";
        public const string MarkerInSymbol = "MarkerInSymbol";
        public const string MeasInterval = "MeasInterval";
        public const string MeasOffset = "MeasOffset";
        public const string MeasType = "MeasType";
        public const string PNOffset = "PNOffset";
        public const string PresetThreshold = "PresetThreshold";
        public const string Spectrum = "Spectrum";
        public const string SresAvgChannelPower = "SresAvgChannelPower";
        public const string SresBaseCodeLength = "SresBaseCodeLength";
        public const string SresCodeDomainComposite = "SresCodeDomainComposite";
        public const string SresCodeLevel = "SresCodeLevel";
        public const string SresCodeNumber = "SresCodeNumber";
        public const string SresIqPart = "SresIqPart";
        public const string SresMeasInterval = "SresMeasInterval";
        public const string SresMeasOffset = "SresMeasOffset";
        public const string SresModScheme = "SresModScheme";
        public const string SresSymbolEvmPeak = "SresSymbolEvmPeak";
        public const string SresSymbolEvmRms = "SresSymbolEvmRms";
        public const string SresSymbolMagError = "SresSymbolMagError";
        public const string SresSymbolPhaseError = "SresSymbolPhaseError";
        public const string SresTotalPowerByChip = "SresTotalPowerByChip";
        public const string SyncTypeBs = "SyncTypeBs";
        public const string TraceArray = "TraceArray";
        public const string TraceDemodBits = "TraceDemodBits";
        public const string TraceSymbolWidth = "TraceSymbolWidth";
        public const string ViewSwitch = "ViewSwitch";
        public const string ViewSwitchNum = "ViewSwitchNum";
        public const string WalshCodeQOF = "WalshCodeQOF";
    }
}
