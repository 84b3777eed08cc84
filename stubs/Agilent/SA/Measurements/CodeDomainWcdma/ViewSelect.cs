// Stand-in for the host's W-CDMA code domain ViewSelect choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum ViewSelect {
        Cdp,
        CdpAndCde,
        CdpAndCdeViewDownlink,
        CdpAndCdeViewUplink,
        CdpAndDemodBits,
        CdpAndMetricsView,
        CdpAndMetricsViewDownlink,
        CdpAndMetricsViewUplink,
        CdpCde,
        CdpCdeIqErrorSymbolPower,
        DemodBits,
        DemodBitsLongCaptureView,
        DemodBitsViewDownlink,
        DemodBitsViewUplink,
        IqError,
        IqErrorMag,
        IqErrorVector,
        IqErrorView,
        IqSybmolPolorViewDownlink,
        IqSymbolPolar,
        IqSymbolPolorViewUplink,
    }
}
