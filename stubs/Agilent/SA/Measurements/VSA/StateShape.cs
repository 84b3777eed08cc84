// Stand-in for the host's VSA StateShape enum: the state marker shape choices.
namespace Agilent.SA.Measurements.VSA {
    public enum StateShape {
        Left,
        Center,
        Right,
    }
}
