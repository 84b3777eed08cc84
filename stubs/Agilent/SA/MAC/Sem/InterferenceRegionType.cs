// Stand-in for the host's SEM measurement region of a non-contiguous carrier setup: the inner (between
// the carriers) or outer offsets.
namespace Agilent.SA.MAC.Sem {
    public enum InterferenceRegionType {
        InnerOnly,
        OuterOnly,
        Inner = InnerOnly,
    }
}
