// Stand-in for the host's cdma2000 code domain view choice (with the other names the panels give each).
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum ViewSelect {
        CdpAndMetrics,
        CdpAndCde,
        IqError,
        IqSymPolor,
        DemodBits,
        CodeDomain = IqSymPolor,
        CodeDomainPower = CdpAndMetrics,
        ChipPower = IqError,
        CodeDomainError = CdpAndCde,
        IQError = IqError,
        IqSymbolPolar = IqSymPolor,
        Polar = IqSymPolor,
    }
}
