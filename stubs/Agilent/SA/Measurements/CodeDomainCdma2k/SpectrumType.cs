// Stand-in for the host's cdma2000 code domain spectrum choices: normal or inverted.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum SpectrumType {
        Norm,
        Inv,
    }
}
