// Stand-in for the host's IF gain states of the demodulation measurements: high, low, or another gain.
namespace Agilent.SA.Measurements {
    public enum IfGainState {
        High,
        Low,
        Other,
        Auto,
        AutoGain,
        HighGain,
        LowGain,
    }
}
