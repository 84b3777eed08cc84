// Stand-in for the host's Bluetooth dictionary names that the transmit analysis screen reads by the member's name.
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement {
    public enum BluetoothDataNames {
        DirtyMarker,
        LimitTestState,
        DetectPacketType,
        RadioMode,
    }
}
