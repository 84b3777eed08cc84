// Stand-in for the host's VSA XReferencePos enum: the position of the X reference choices.
namespace Agilent.SA.Measurements.VSA {
    public enum XReferencePos {
        Left,
        Center,
        Right,
    }
}
