// Stand-in for the host's spectrum setting of the QPSK EVM measurement: normal or inverted.
namespace Agilent.SA.Measurements.QpskEvm {
    public enum Spectrum { Normal, Invert }
}
