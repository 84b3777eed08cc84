// Stand-in for the host's W-CDMA rho view choices. The View/Display panel, the container and the marker
// handler name each view differently; the names of one view are one value.
namespace Agilent.SA.Measurements.WcdmaRho {
    public enum ViewSelect {
        Polar,
        IQError,
        CDP,
        ResultMetrics,
        CaptureTime,
        SlotCdeEvmView,
        IQ = Polar,
        IQMapView = Polar,
        MagError = IQError,
        ErrorView = IQError,
        CdpView = CDP,
        ResultMetricsView = ResultMetrics,
        SummaryView = CaptureTime,
        SlotCdeView = SlotCdeEvmView,
        DetailedBelow = SlotCdeEvmView,
    }
}
