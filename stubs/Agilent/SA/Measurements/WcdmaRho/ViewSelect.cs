// Stand-in for the host's W-CDMA rho ViewSelect choices.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum ViewSelect {
        CDP,
        CaptureTime,
        CdpView,
        DetailedBelow,
        ErrorView,
        IQ,
        IQError,
        IQMapView,
        MagError,
        Polar,
        ResultMetrics,
        ResultMetricsView,
        SlotCdeEvmView,
        SlotCdeView,
        SummaryView,
    }
}
