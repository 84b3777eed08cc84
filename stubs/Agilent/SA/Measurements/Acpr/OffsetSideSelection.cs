// Stand-in for the host's ACP offset sides: below the carrier, both sides, or above.
namespace Agilent.SA.Measurements.Acpr {
    public enum OffsetSideSelection {
        Both,
        Minus,
        Plus,
    }
}
