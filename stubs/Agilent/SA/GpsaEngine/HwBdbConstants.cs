// Stand-in for the host's hardware setting names: keys of hardware settings in the measurement's dictionary.
namespace Agilent.SA.GpsaEngine {
    public static class HwBdbConstants {
        public const string ELECTRICAL_ATTEN_STATE = "Electrical Atten State";
        public const string NOISE_CAL_SEL = "NoiseCorrections";
        public const string SOURCE_TRACKING_ENABLED = "SourceTrackingEnabled";
    }
}
