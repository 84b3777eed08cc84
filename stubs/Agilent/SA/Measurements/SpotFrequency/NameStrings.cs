// Stand-in for the host's spot frequency name table: the data dictionary names of the measurement's settings and results.
namespace Agilent.SA.Measurements.SpotFrequency {
    public static class NameStrings {
        public const string AutoScalingDeltaFreq = "AutoScalingDeltaFreq";
        public const string AutoScalingSSB = "AutoScalingSSB";
        public const string CarrierPower = "CarrierPower";
        public const string DeltaFrequency = "DeltaFrequency";
        public const string FreqDeltaScalePerDiv = "FreqDeltaScalePerDiv";
        public const string FreqDeltaYRefValue = "FreqDeltaYRefValue";
        public const string InitialFrequency = "InitialFrequency";
        public const string MeasType = "MeasType";
        public const string PhaseNoiseScalePerDiv = "PhaseNoiseScalePerDiv";
        public const string PhaseNoiseYRefValue = "PhaseNoiseYRefValue";
        public const string RbwSpotOffsetRatio = "RbwSpotOffsetRatio";
        public const string ResultAvgTrace = "ResultAvgTrace";
        public const string ResultDeltaTrace = "ResultDeltaTrace";
        public const string ResultTrace = "ResultTrace";
        public const string ResultsUpdated = "ResultsUpdated";
        public const string SpotOffset = "SpotOffset";
        public const string SsbAvgResult = "SsbAvgResult";
        public const string SsbResult = "SsbResult";
        public const string TableIndex = "TableIndex";
        public const string VbwRbwRatio = "VbwRbwRatio";
        public const string VbwRbwRatioAuto = "VbwRbwRatioAuto";
        public const string ViewSelect = "ViewSelect";
    }
}
