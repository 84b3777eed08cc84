// Stand-in for the host's SEM filter type: the resolution bandwidth filter of the offsets.
namespace Agilent.SA.Measurements.Sem {
    public enum SemFilterType {
        AUTO,
        GAUSSIAN,
        FLATTOP,
    }
}
