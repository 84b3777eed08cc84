// Stand-in for the host's MarkerTrace: the trace a WiMAX OFDMA marker is on. The marker display reads the first
// names; the marker trace menus' names and the traces' names (...Trace) are other names of the same traces.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum MarkerTrace {
        All, Constellation, ErrorVsCarr, ErrorVsCarrAve, ErrorVsSymb, ErrorVsSymbAve, PowerVsCarr, PowerVsCarrAve, PowerVsSymb, PowerVsSymbAve, AbsEqFlat, DiffEqFlat, WaveForm, LogMagnitude,
        Symbol = All, SymbolTrace = All,
        PolarConstellation = Constellation, PolarTrace = Constellation,
        ErrVsCarrier = ErrorVsCarr, ErrVsCarrTrace = ErrorVsCarr,
        RmsErrVsCarrier = ErrorVsCarrAve, RmsErrVsCarrTrace = ErrorVsCarrAve,
        ErrVsSymbol = ErrorVsSymb, ErrVsSymbTrace = ErrorVsSymb,
        RmsErrVsSymbol = ErrorVsSymbAve, RmsErrVsSymbTrace = ErrorVsSymbAve,
        PowerVsCarrier = PowerVsCarr, CarrPowerTrace = PowerVsCarr,
        RmsPowerVsCarrier = PowerVsCarrAve, RmsCarrPowerTrace = PowerVsCarrAve,
        PowerVsSymbol = PowerVsSymb, SymbPowerTrace = PowerVsSymb,
        RmsPowerVsSymbol = PowerVsSymbAve, RmsSymbPowerTrace = PowerVsSymbAve,
        AbsFlatness = AbsEqFlat, AbsoluteFlatnessTrace = AbsEqFlat,
        DiffFlatness = DiffEqFlat, DifferentialFlatnessTrace = DiffEqFlat,
        PvT = WaveForm, PvTTrace = WaveForm,
        Spectrum = LogMagnitude, SpectrumTrace = LogMagnitude,
    }
}
