// Stand-in for the host's phase noise optimisation choices: the choices the code names.
namespace Agilent.SA.Types {
    public enum PhaseNoiseOption {
        Normal,
        WideOffsetPhaseNoiseOpt,
    }
}
