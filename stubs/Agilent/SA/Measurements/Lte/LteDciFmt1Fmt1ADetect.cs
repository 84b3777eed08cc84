// Stand-in for the host's LTE DCI format 1/1A detection choice.
namespace Agilent.SA.Measurements.Lte {
    public enum LteDciFmt1Fmt1ADetect {
        Format1,
        Format1A,
    }
}
