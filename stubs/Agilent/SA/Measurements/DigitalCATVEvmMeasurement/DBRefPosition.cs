// Stand-in for the host's digital cable EVM reference position of a dB scale: divisions from the top.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum DBRefPosition {
        Top = 0,
        Center = 5,
        Bottom = 10,
    }
}
