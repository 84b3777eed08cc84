// Stand-in for the host's VSA name strings: the data-dictionary keys of the recording and playback settings.
namespace Agilent.SA.Measurements.VSA {
    public static class NameStringRecord {
        public const string PlayLoop = "PlayLoop";
        public const string PlaybackOn = "PlaybackOn";
        public const string RecTrigDelayEnable = "RecTrigDelayEnable";
        public const string RecTrigDelayMxa = "RecTrigDelayMxa";
        public const string RecTrigHoldoffEnable = "RecTrigHoldoffEnable";
        public const string RecTrigHoldoffMxa = "RecTrigHoldoffMxa";
        public const string RecTrigHoldoffType = "RecTrigHoldoffType";
        public const string RecTrigLevel = "RecTrigLevel";
        public const string RecTrigMagLevel = "RecTrigMagLevel";
        public const string RecTrigSlope = "RecTrigSlope";
        public const string RecTrigType = "RecTrigType";
        public const string RecordFile = "RecordFile";
    }
}
