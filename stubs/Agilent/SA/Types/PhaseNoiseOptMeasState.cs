// Stand-in for the host's PhaseNoiseOptMeasState: the int values of the "Phase Noise Opt" setting, in the order of PhaseNoiseOptions.
namespace Agilent.SA.Types {
    public static class PhaseNoiseOptMeasState {
        public const int CLOSE = (int)PhaseNoiseOptions.CloseIn;
        public const int FAST = (int)PhaseNoiseOptions.Fast;
        public const int BALANCED = (int)PhaseNoiseOptions.Balance;
        public const int BEST_SPURS = (int)PhaseNoiseOptions.BestSpurs;
    }
}
