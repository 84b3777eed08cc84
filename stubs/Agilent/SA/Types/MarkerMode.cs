// Stand-in for the host's marker mode of the EMI time-domain graphs: how a marker is drawn
// (off, flat above the trace, on a data point, delta, or the peak search marker).
namespace Agilent.SA.Types {
    public enum MarkerMode {
        Off,
        Normal,
        Delta,
        Flat,
        Discrete,
        PeakSearch,
        Fixed,
        Noise,
        Relative,
        FIXED = Fixed,
        MarkerFixed = Fixed,
        DELTA = Delta,
        OFF = Off,
        MarkerModeOff = Off,
        MarkerModeNormal = Normal,
        MarkerModeDelta = Delta,
        MarkerOff = Off,
        MarkerNormal = Normal,
        MarkerDelta = Delta,
        Position = Normal,
    }
}
