// Stand-in for the host's result of a limit test of the WLAN in-band spurious channels: passed, failed, or not tested.
namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public enum LimitTestResult {
        Pass,
        Fail,
        NotTested,
    }
}
