// Stand-in for the host's VSA YReferencePos enum: the position of the Y reference line choices.
namespace Agilent.SA.Measurements.VSA {
    public enum YReferencePos {
        Top,
        Middle,
        Bottom,
        Center,
    }
}
