// Stand-in for the host's PhaseNoiseOptions enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PhaseNoiseOptions {
        CloseIn,
        Wide,
        Fast,
        Balance,
        BestSpurs
    }
}
