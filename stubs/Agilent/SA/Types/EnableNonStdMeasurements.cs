// Stand-in for the host's "EnableNonStdMeasurements" choice: whether measurements outside a radio standard's own are offered.
namespace Agilent.SA.Types {
    public enum EnableNonStdMeasurements {
        Off,
        On,
        Disabled = Off
    }
}
