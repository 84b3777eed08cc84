// Stand-in for the host's power step transient kind.
namespace Agilent.SA.Measurements.PowerStep {
    public enum TransientType {
        Exclude,
        Include,
    }
}
