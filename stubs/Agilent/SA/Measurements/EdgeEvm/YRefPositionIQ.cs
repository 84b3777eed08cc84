// Stand-in for the host's EDGE EVM reference position of the I/Q error graphs' Y scale.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum YRefPositionIQ {
        Top,
        Center,
        Bottom,
        Middle = Center,
    }
}
