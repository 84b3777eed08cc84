// Stand-in for the host's MarkerTrace: the trace a WiMAX OFDMA marker is on.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum MarkerTrace {
        All, PolarConstellation, PolarTrace, Constellation, ErrVsCarrier, ErrVsCarrTrace, ErrorVsCarr, ErrorVsCarrAve, RmsErrVsCarrier, RmsErrVsCarrTrace, ErrVsSymbol, ErrVsSymbTrace, ErrorVsSymb, ErrorVsSymbAve, RmsErrVsSymbol, RmsErrVsSymbTrace, PowerVsCarrier, CarrPowerTrace, PowerVsCarr, PowerVsCarrAve, RmsPowerVsCarrier, RmsCarrPowerTrace, PowerVsSymbol, SymbPowerTrace, PowerVsSymb, PowerVsSymbAve, RmsPowerVsSymbol, RmsSymbPowerTrace, Symbol, SymbolTrace, Spectrum, SpectrumTrace, PvT, PvTTrace, WaveForm, LogMagnitude, AbsFlatness, AbsoluteFlatnessTrace, AbsEqFlat, DiffFlatness, DifferentialFlatnessTrace, DiffEqFlat,
    }
}
