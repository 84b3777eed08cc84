// Stand-in for the host's DVB-T/H EVM spectrum orientation.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumSpectrum {
        Normal, Inverted,
    }
}
