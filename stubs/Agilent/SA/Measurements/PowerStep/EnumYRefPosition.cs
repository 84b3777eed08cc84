// Stand-in for the host's power step y reference position.
namespace Agilent.SA.Measurements.PowerStep {
    public enum EnumYRefPosition {
        Top,
        Center,
        Bottom,
    }
}
