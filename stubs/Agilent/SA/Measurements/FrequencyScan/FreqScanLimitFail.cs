// Stand-in for the host's frequency scan limit result: no limit tested, all tested limits passed, or one failed.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum FreqScanLimitFail {
        None,
        Pass,
        Fail,
    }
}
