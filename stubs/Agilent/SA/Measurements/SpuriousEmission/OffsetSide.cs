// Stand-in for the host's MSR spurious emission offset side: an offset range below the operating band's start edge or above its stop edge.
namespace Agilent.SA.Measurements.SpuriousEmission {
    public enum OffsetSide {
        Negative,
        Positive,
    }
}
