// Stand-in for the host's mode-wide setting names (EMC standard, radio standard).
namespace Agilent.SA {
    public static class Names {
        public const string EmcStandard = "EmcStandard";
        public const string RadioStandard = "RadioStd";
        public const string BluetoothPacketType = "BluetoothPacketType";
        public const string CisprPreset = "CisprPreset";
        public const string EnableNonStdMeasurements = "EnableNonStdMeasurements";
        public const string Is97d98dBandClass = "Is97d98dBandClass";
        public const string MeasTime = "MeasTime";
    }
}
