// Stand-in for the host's LteDuplexDivisionMode enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum LteDuplexDivisionMode {
        Fdd,
        Tdd
    }
}
