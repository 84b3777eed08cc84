// Stand-in for the host's Bluetooth X reference position: where the reference value sits on the X axis.
namespace Agilent.SA.Measurements.BluetoothEnums {
    public enum XRefPosition {
        Left,
        Center,
        Right,
    }
}
