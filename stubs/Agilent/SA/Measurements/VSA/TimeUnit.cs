// Stand-in for the host's VSA TimeUnit enum: the demodulation time axis unit choices.
namespace Agilent.SA.Measurements.VSA {
    public enum TimeUnit {
        Seconds,
        Symbols,
    }
}
