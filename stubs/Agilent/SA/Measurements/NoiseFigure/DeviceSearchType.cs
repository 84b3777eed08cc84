// Stand-in for the engine's choice of where an external LO scan looks.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum DeviceSearchType {
        USB,
        USBandGPIB,
        MatchingInstrumentLatestDriver
    }
}
