// Stand-in for the host's 1xEV-DO reverse link code domain marker traces: code domain power and error, symbol EVM, magnitude and phase error, I/Q polar, symbol power and chip power (the spellings the panels use for each).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLMarkerTrace {
        GraphCodeDomainPower,
        GraphCodeDomainError,
        GraphSymbolEvm,
        GraphSymbMagErr,
        GraphSymbPhaseErr,
        GraphIqPolar,
        Trace3GppPower,
        TraceAveragePwrInChip,
        CodeDomainPower = GraphCodeDomainPower,
        CdePower = GraphCodeDomainPower,
        CdpIPhaseL0Y = GraphCodeDomainPower,
        CodeDomainError = GraphCodeDomainError,
        CdeVsLc = GraphCodeDomainError,
        CdeIPhaseL0Y = GraphCodeDomainError,
        Evm = GraphSymbolEvm,
        MagError = GraphSymbMagErr,
        PhaseError = GraphSymbPhaseErr,
        Polar = GraphIqPolar,
        SymbolPower = Trace3GppPower,
        ChipPower = TraceAveragePwrInChip,
    }
}
