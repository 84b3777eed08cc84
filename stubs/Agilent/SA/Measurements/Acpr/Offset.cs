// Stand-in for the host's ACP offset names: the six offset pairs A to F.
namespace Agilent.SA.Measurements.Acpr {
    public enum Offset {
        OffsetA,
        OffsetB,
        OffsetC,
        OffsetD,
        OffsetE,
        OffsetF,
    }
}
