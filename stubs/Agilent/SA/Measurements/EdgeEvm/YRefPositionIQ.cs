// Stand-in for the host's EDGE EVM reference position of the I/Q error graphs' Y scale: the divisions (of ten) of the
// reference above the bottom less ten, so that the top puts the reference at the top.
namespace Agilent.SA.Measurements.EdgeEvm {
    public enum YRefPositionIQ {
        Top = 0,
        Center = 5,
        Bottom = 10,
        Middle = Center,
    }
}
