// Stand-in for the host's 1xEV-DO I/Q error view windows: the EVM, magnitude error and phase error graphs, each the place of its trace in the
// measurement's trace array (CdpRL1xEvdoMeasurement holds the EVM at 6, the magnitude error at 19, the phase error at 20).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum HeaderViewIndexEnum {
        IQErrorGraph0 = 6,
        IQErrorGraph1 = 19,
        IQErrorGraph2 = 20,
    }
}
