// Stand-in for the engine's phase noise optimization choices (the "Phase Noise Opt" value).
namespace Agilent.SA.Measurements {
    public enum PhaseNoiseOpt {
        CloseIn = 1,
        WideOffset = 2,
        FastTune = 3
    }
}
