// Stand-in for the host's LTE duplex mode enum of the LTE measurements (under both spellings the code uses).
namespace Agilent.SA.Measurements.Lte {
    public enum LteDuplexMode {
        Fdd,
        Tdd,
        FDD = Fdd,
        TDD = Tdd,
    }
}
