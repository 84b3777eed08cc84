// Stand-in for the host's 1xEV-DO reverse link rho views (the spellings the panels and the container use for each).
namespace Agilent.SA.Measurements.RLRhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_ViewDisplay {
        QuadView,
        PolarView,
        ChannelMetricsView,
        CdpVersus64Ksps,
        IQErrorQuadView = QuadView,
        IQMeasPolarGraph = PolarView,
        ChanPeakAvgMetrics = ChannelMetricsView,
        CodeDomainPower = CdpVersus64Ksps,
    }
}
