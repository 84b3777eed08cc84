// Stand-in for the host's ORFS non-contiguous region: the inner or outer offsets of a split carrier group.
namespace Agilent.SA.MAC.Orfs {
    public enum NonContiguousRegion {
        Inner,
        Outer,
    }
}
