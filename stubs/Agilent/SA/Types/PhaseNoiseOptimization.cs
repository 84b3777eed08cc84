// Stand-in for the host's LO phase noise optimizations (the "Phase Noise Opt" setting's values).
namespace Agilent.SA.Types {
    public enum PhaseNoiseOptimization {
        Auto,
        CloseIn,
        WideOffset,
        FastTuning,
    }
}
