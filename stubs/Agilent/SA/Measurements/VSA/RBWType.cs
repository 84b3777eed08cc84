// Stand-in for the host's VSA RBWType enum: the resolution bandwidth coupling choices.
namespace Agilent.SA.Measurements.VSA {
    public enum RBWType {
        Span,
        Min,
        Fixed,
    }
}
