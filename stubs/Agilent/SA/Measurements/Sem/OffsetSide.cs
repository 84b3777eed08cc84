// Stand-in for the host's SEM offset side: which sides of the carrier an offset is measured on.
namespace Agilent.SA.Measurements.Sem {
    public enum OffsetSide {
        Both,
        Neg,
        Pos,
    }
}
