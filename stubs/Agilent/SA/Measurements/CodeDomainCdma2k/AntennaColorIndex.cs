// Stand-in for the host's code domain bar colour indexes: the first code of a marked wide channel and
// the codes that continue it.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum AntennaColorIndex {
        Beginning = 2,
        Continue = 3,
    }
}
