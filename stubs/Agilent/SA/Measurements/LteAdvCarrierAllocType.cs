// Stand-in for the host's LteAdvCarrierAllocType: whether the LTE-Advanced component carriers are contiguous.
namespace Agilent.SA.Measurements {
    public enum LteAdvCarrierAllocType {
        Contiguous,
        NonContiguous,
    }
}
