// Stand-in for the host's IF gain keys of the 1xEV-DO code domain: automatic, low or high gain.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum IfGainControlSoftkeySelection {
        Auto,
        LowGain,
        HighGain,
    }
}
