// Stand-in for the host's 1xEV-DO I/Q error view windows: the EVM, magnitude error and phase error graphs.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum HeaderViewIndexEnum {
        IQErrorGraph0,
        IQErrorGraph1,
        IQErrorGraph2,
    }
}
