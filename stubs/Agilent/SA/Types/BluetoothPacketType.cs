// Stand-in for the host's Bluetooth packet types of the radio standard menu (the "BluetoothPacketType" value).
namespace Agilent.SA.Types {
    public enum BluetoothPacketType {
        Dh1,
        Dh3,
        Dh5
    }
}
