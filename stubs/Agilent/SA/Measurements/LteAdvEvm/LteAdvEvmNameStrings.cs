// Stand-in for the host's LTE-Advanced modulation analysis name strings: the names of the per component carrier parameter sets.
namespace Agilent.SA.Measurements.LteAdvEvm {
    public static class LteAdvEvmNameStrings {
        public const int MaxComponentCarriers = 5;

        /// <summary>The data dictionary entry that holds each component carrier's own parameters.</summary>
        public static readonly string[] LteAdvParamSet = { "LteAdvParamSetCC0", "LteAdvParamSetCC1", "LteAdvParamSetCC2", "LteAdvParamSetCC3", "LteAdvParamSetCC4" };
    }
}
