// Stand-in for the host's LteDuplexDivisionMode enum: the choices the code names (under each spelling it uses).
namespace Agilent.SA {
    public enum LteDuplexDivisionMode {
        Fdd,
        Tdd,
        Ftdd,
        FDD = Fdd,
        TDD = Tdd,
        TimeDivisionMultiplex = Tdd,
    }
}
