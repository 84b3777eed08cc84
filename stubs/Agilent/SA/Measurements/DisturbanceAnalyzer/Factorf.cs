// Stand-in for the host's Factorf choices of the DisturbanceAnalyzer measurement: the members its panels name.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum Factorf {
        FDis,
        FR5,
        FV,
        FactorfOff,
        Off,
        OneandHalf,
        TwoandThird,
    }
}
