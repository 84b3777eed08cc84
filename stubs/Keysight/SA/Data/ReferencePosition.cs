// Stand-in for the host's reference position of an axis: where the reference value sits.
namespace Keysight.SA.Data {
    public enum ReferencePosition {
        Left,
        Center,
        Right
    }
}
