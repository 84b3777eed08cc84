// Stand-in for the host's LTE PHICH Mi definition enum (TDD): per the standard, or all ones.
namespace Agilent.SA.Measurements.Lte {
    public enum LtePhichMiDef {
        Standard,
        Ones,
    }
}
