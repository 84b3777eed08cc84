// Stand-in for the host's MSR spurious emission range frequency type: a range set by its absolute start and stop, or by offsets from the operating band edge.
namespace Agilent.SA.Measurements.SpuriousEmission {
    public enum MsrSpurFrequencyType {
        Absolute,
        Offset,
    }
}
