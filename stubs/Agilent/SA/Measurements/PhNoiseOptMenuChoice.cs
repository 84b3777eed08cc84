// Stand-in for the engine's phase noise optimization menu choices (the "Phase Noise Opt" value).
namespace Agilent.SA.Measurements {
    public enum PhNoiseOptMenuChoice {
        CloseIn = 1,
        WideOffset = 2,
        FastTuning = 3
    }
}
