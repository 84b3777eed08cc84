// Stand-in for the host's mode setting that lets the spectrum measurements run on non-standard signals (Off: the standard ones only).
namespace Agilent.SA.Types {
    public enum EnableNonStdMeasurements {
        Off,
        On,
        Disabled = Off,
    }
}
