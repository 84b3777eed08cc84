// Stand-in for the host's DVB-T/H EVM carrier modulation.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumModFormat {
        // The bar writes the member's name: each word stands where the runtime's name search lands.
        QPSK = 0, _QPSK = QPSK, QAM16 = 1, _QAM16 = QAM16, QAM64 = 2, _QAM64 = QAM64,
    }
}
