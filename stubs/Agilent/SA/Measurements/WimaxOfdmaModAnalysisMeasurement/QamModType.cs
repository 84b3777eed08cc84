// Stand-in for the host WiMAX OFDMA measurement's QamModType: a data burst's modulation format, as its results give it.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum QamModType {
        BPSK,
        QPSK,
        QAM16,
        QAM64,
        QAM256,
    }
}
