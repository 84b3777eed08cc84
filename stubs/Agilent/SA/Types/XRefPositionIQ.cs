// Stand-in for the host's time x reference positions: the choices the code names.
namespace Agilent.SA.Types {
    public enum XRefPositionIQ {
        XRef0,
        XRef50,
        XRef100,
    }
}
