// Stand-in for the host's polar view choice: vector lines and constellation dots, lines only, or dots only.
namespace Agilent.SA.Measurements.WcdmaEnums {
    public enum VecConstlnEnum {
        LineAndDots,
        LineOnly,
        DotsOnly,
        VecAndConstln = LineAndDots,
        Vector = LineOnly,
        Constln = DotsOnly,
    }
}
