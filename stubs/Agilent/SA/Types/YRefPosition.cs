// Stand-in for the host's Y reference position: where the reference level sits on the graticule.
namespace Agilent.SA.Types {
    public enum YRefPosition {
        Top,
        Center,
        Bottom,
    }
}
