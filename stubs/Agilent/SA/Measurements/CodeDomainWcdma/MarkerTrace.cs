// Stand-in for the host's W-CDMA code domain MarkerTrace choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum MarkerTrace {
        CDE,
        CDP,
        EvmSymbol,
        IQPolar,
        MagErrSymbol,
        PhaseErrSymbol,
        SymbolPwrI,
        SymbolPwrQ,
    }
}
