// Stand-in for the engine's names of the data dictionary entries that every measurement holds.
namespace Agilent.SA.Measurements {
    public static class DataNames {
        public const string MeasConfig = "MeasConfig";
        public const string MarkerState = "MarkerState";
        public const string MarkerY = "MarkerY";
        public const string ScreenAnnotState = "ScreenAnnotState";
        public const string ViewSelection = "ViewSelection";
        public const string CarrierIndex = "CarrierIndex";
        public const string MaxCarrierPowerIndex = "MaxCarrierPowerIndex";
        public const string MaxCarrierPowerIndexSB2 = "MaxCarrierPowerIndexSB2";
        public const string MeasResultsReady = "MeasResultsReady";
        public const string ResultDataReady = "ResultDataReady";
        public const string PartialUpdateNeeded = "PartialUpdateNeeded";
        public const string NonContiguousMeasRegion = "NonContiguousMeasRegion";
        public const string PowerReferenceType = "PowerReferenceType";
        public const string OffsetIntegBWBTS = "OffsetIntegBWBTS";
        public const string OffsetIntegBWMS = "OffsetIntegBWMS";
        public const string OffsetStartFrequencyBTS = "OffsetStartFrequencyBTS";
        public const string OffsetStartFrequencyMS = "OffsetStartFrequencyMS";
        public const string OffsetStopFrequencyBTS = "OffsetStopFrequencyBTS";
        public const string OffsetStopFrequencyMS = "OffsetStopFrequencyMS";
        public const string OffsetStateBTS = "OffsetStateBTS";
        public const string OffsetStateMS = "OffsetStateMS";
        public const string ApplyCarrConfToOffsLimitForSem = "ApplyCarrConfToOffsLimitForSem";
        /// <summary>The prefix of the inner offset table of a non-contiguous carrier setup.</summary>
        public const string Inner = "Inner";
    }
}
