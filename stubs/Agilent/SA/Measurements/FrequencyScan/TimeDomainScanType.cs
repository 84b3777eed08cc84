// Stand-in for the host's TimeDomainScanType choices of the FrequencyScan measurement: the members its panels name.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum TimeDomainScanType {
        Cw,
        Impulse,
    }
}
