// Stand-in for the host's mode-wide setting names (EMC standard, radio standard, Bluetooth packet type).
namespace Agilent.SA {
    public static class Names {
        public const string EmcStandard = "EmcStandard";
        public const string RadioStandard = "RadioStd";
        public const string BluetoothPacketType = "BluetoothPacketType";
    }
}
