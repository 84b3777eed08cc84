// Stand-in for the host's QPSK EVM IF filter shapes.
namespace Agilent.SA.Measurements.QpskEvm {
    public enum IFFilterShape {
        Gaussian,
        FlatTop,
    }
}
