// Stand-in for the host's label numbers of the 1xEV-DO reverse link code domain marker traces.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum MarkerTraceResource1xev {
        CodeDomainPower,
        CodeDomainError,
        SymbolEvm,
        SymbolMagError,
        SymbolPhaseError,
        IqPolar,
        SymbolPower,
        ChipPower,
    }
}
