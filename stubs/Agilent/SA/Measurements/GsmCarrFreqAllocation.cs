// Stand-in for the host's GsmCarrFreqAllocation: how the GSM carriers are spaced.
namespace Agilent.SA.Measurements {
    public enum GsmCarrFreqAllocation {
        Contiguous,
        NonContiguous,
    }
}
