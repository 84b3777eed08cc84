// Stand-in for the host's 1xEV-DO forward link code domain views.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum ViewSelect {
        CdpAndMetric,
        CdpAndCde,
        CodeDomain,
        ChanBits,
        DemodMUX,
        CdpGraphMetrics = CdpAndMetric,
        CdpGraphCdeGraph = CdpAndCde,
        CdeGraph = CodeDomain,
        DemodBits = ChanBits,
        MuxData = DemodMUX,
    }
}
