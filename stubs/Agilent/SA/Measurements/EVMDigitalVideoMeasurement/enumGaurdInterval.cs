// Stand-in for the host's DVB-T/H EVM guard interval, by the symbol length's fraction it takes.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumGaurdInterval {
        _4 = 4, _8 = 8, _16 = 16, _32 = 32,
    }
}
