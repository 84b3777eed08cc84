// Stand-in for the host's FactorfValueEnum of the DisturbanceAnalyzer measurement: the factor f values, as the Factorf choices they stand for.
namespace Agilent.SA.Measurements.DisturbanceAnalyzer {
    public enum FactorfValueEnum {
        FactorfOne = Factorf.FactorfOff,
        FactorfHalf = Factorf.OneandHalf,
        FactorfSixSev = Factorf.TwoandThird,
    }
}
