// Stand-in for the host's PhaseNoiseOptMeasState enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PhaseNoiseOptMeasState {
        FAST,
        CLOSE,
        BALANCED,
        BEST_SPURS
    }
}
