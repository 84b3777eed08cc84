// Stand-in for the host's 1xEV-DO reverse link code domain views.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLViewSelect {
        CdpAndMetricsView,
        CdpAndCdeIQView,
        IQError,
        Quad,
        ChanBits,
        CDPAndMetricsView_1 = CdpAndMetricsView,
        CDPView_2 = CdpAndCdeIQView,
        IQErrorQuadView_3 = IQError,
        CodeDomainQuadView_4 = Quad,
        DemodBitsView_5 = ChanBits,
    }
}
