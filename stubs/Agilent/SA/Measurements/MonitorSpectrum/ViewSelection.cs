// Stand-in for the host's MSR monitor view selection: the spectrum (with the gate view when gated) or the carrier info table below it.
namespace Agilent.SA.Measurements.MonitorSpectrum {
    public enum ViewSelection {
        GateView,
        CarrierInfo,
        MonitorSpecResult = GateView,
        CarrierInfoResult = CarrierInfo,
    }
}
