// Stand-in for the host's multi-carrier monitor view choice: the traces alone or with the carrier table.
namespace Agilent.SA.Measurements.MonitorSpectrum {
    public enum McViewSelection {
        ResultTrace,
        CarrierInfo,
    }
}
