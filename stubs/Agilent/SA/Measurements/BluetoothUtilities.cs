// Stand-in for the host's Bluetooth licence helper: a Bluetooth feature is never licensed here.
using Agilent.SA.LogicalLicenseInterfaces;

namespace Agilent.SA.Measurements {
    public static class BluetoothUtilities {
        public static bool IsLicensed(BluetoothType type) {
            return false;
        }
    }
}
