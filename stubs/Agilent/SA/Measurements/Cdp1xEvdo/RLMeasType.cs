// Stand-in for the host's 1xEV-DO reverse link code domain measurement types.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLMeasType {
        Cdp,
        PowerRelative,
        BtsRelativeCdp,
        SymbolEvmRho,
    }
}
