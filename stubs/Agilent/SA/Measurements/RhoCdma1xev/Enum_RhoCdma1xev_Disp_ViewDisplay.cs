// Stand-in for the host's 1xEV-DO forward link rho views (the spellings the panels and the container use for each).
namespace Agilent.SA.Measurements.RhoCdma1xev {
    public enum Enum_RhoCdma1xev_Disp_ViewDisplay {
        QuadView,
        PolarView,
        ResultMetrics,
        ChannelMetrics,
        Cdp,
        SummaryMetrics,
        MeasIq,
        IQErrorQuadView = QuadView,
        IQMeasuredPolarGraph = PolarView,
        ChannelPeakAverage = ChannelMetrics,
        CodeDomainPower = Cdp,
        SummaryPeakAverage = SummaryMetrics,
        IQMeasuredQuadView = MeasIq,
    }
}
