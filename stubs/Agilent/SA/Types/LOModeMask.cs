// Stand-in for the host's LOModeMask enum: the LO (phase noise optimisation) modes, as the "Phase Noise Opt" value holds them.
namespace Agilent.SA.Types {
    public enum LOModeMask {
        CloseIn,
        WideOffset,
        FastTuning,
    }
}
