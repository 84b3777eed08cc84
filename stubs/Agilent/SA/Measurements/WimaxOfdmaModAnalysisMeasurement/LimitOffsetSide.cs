// Stand-in for the host's LimitOffsetSide: which side of the carrier a flatness limit offset applies to.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum LimitOffsetSide {
        Both, Pos, Neg, Positive, Negative,
    }
}
