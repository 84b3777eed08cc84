// Stand-in for the host's power step x reference position.
namespace Agilent.SA.Measurements.PowerStep {
    public enum EnumXRefPosition {
        Left,
        Center,
        Right,
    }
}
