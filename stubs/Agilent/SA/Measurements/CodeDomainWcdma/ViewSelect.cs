// Stand-in for the host's W-CDMA code domain views. The container names each layout by its link (downlink for a
// base station, uplink for a mobile); the panels and the marker handler name the view alone, which is the
// downlink layout's value (the measurement turns it into the uplink one for a mobile).
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum ViewSelect {
        CdpAndMetricsViewDownlink,
        CdpAndCdeViewDownlink,
        IqErrorView,
        IqSybmolPolorViewDownlink,
        DemodBitsViewDownlink,
        DemodBitsLongCaptureView,
        CdpAndMetricsViewUplink,
        CdpAndCdeViewUplink,
        IqSymbolPolorViewUplink,
        DemodBitsViewUplink,
        Cdp = CdpAndMetricsViewDownlink,
        CdpAndMetricsView = CdpAndMetricsViewDownlink,
        CdpCde = CdpAndCdeViewDownlink,
        CdpAndCde = CdpAndCdeViewDownlink,
        IqErrorMag = IqErrorView,
        IqError = IqErrorView,
        IqErrorVector = IqSybmolPolorViewDownlink,
        IqSymbolPolar = IqSybmolPolorViewDownlink,
        CdpCdeIqErrorSymbolPower = DemodBitsViewDownlink,
        CdpAndDemodBits = DemodBitsViewDownlink,
        DemodBits = DemodBitsLongCaptureView,
    }
}
