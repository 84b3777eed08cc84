// Stand-in for the host's 1xEV-DO name catalog of the reverse link code domain's results: the data dictionary names,
// each the name under which a measurement stand-in holds it.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class RLNameStringResults {
        public const string FirstPcgIndex = "FirstPcgIndex";
        public const string IHexString = "IHexString";
        public const string QHexString = "QHexString";
        public const string SresAvgChannelPower = "SresAvgChannelPower";
        public const string SresModScheme = "SresModScheme";
        public const string SresSymbolEvmPeak = "SresSymbolEvmPeak";
        public const string SresSymbolEvmRms = "SresSymbolEvmRms";
        public const string SresSymbolMagError = "SresSymbolMagError";
        public const string SresSymbolPhaseError = "SresSymbolPhaseError";
        public const string SresTotalPowerByChip = "SresTotalPowerByChip";
        public const string TraceArray = "TraceArray";
        public const string TraceSlotBitLength = "TraceSlotBitLength";
        public const string TraceSymbolWidth = "TraceSymbolWidth";
    }
}
