// Stand-in for the host's VSA SymbolShape enum: the symbol marker shape choices.
namespace Agilent.SA.Measurements.VSA {
    public enum SymbolShape {
        Left,
        Center,
        Right,
    }
}
