// Stand-in for the host's VSA TableFormat enum: the symbol table number format choices.
namespace Agilent.SA.Measurements.VSA {
    public enum TableFormat {
        Binary,
        Octal,
        Hex,
    }
}
