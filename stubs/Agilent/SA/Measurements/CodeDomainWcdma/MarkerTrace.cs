// Stand-in for the host's W-CDMA code domain MarkerTrace choices; the marker trace menu's names for the same traces
// come after them (symbol power vs symbol is the symbol power graph's first trace, chip power vs chip its second).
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
        CdpPowerSpectrum = CDP,
        CdpError = CDE,
        SymbolPowerVsSymbol = SymbolPwrI,
        ChipPowerVsChip = SymbolPwrQ,
        EvmVsChip = EvmSymbol,
        PhaseErrorVsSymbol = PhaseErrSymbol,
        MagError = MagErrSymbol,
        PolarVector = IQPolar,
    }
}
