// Stand-in for the host's Bluetooth limit test result of a band: passed or failed.
namespace Agilent.SA.Measurements.BluetoothEnums {
    public enum LimitTestResult {
        Pass,
        Fail,
    }
}
