// Stand-in for the host's DVB-T/H EVM carrier modulation.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumModFormat {
        _QPSK, _QAM16, _QAM64,
    }
}
