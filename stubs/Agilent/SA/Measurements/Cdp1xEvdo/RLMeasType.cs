// Stand-in for the host's 1xEV-DO reverse link code domain measurement types: the code power absolute (Cdp, dBm) or
// relative (dB, dBc), the relative type under the names the bar graphs, the I/Q error metrics and the readout give it.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum RLMeasType {
        Cdp,
        PowerRelative,
        BtsRelativeCdp = PowerRelative,
        SymbolEvmRho = PowerRelative,
    }
}
