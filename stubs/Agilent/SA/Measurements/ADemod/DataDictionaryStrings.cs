// Stand-in for the engine's analog demod parameter names (those the filter panels read).
namespace Agilent.SA.Measurements.ADemod {
    public static class DataDictionaryStrings {
        public const string HPFilter = "HPFilter";
        public const string LPFilter = "LPFilter";
        public const string BPFilter = "BPFilter";
        public const string LPFCutoffFrequency = "LPFCutoffFrequency";
        public const string Deemphasis = "Deemphasis";
        public const string SignalingState = "SignalingState";
        public const string SignalingToneFreq = "SignalingToneFreq";
    }
}
