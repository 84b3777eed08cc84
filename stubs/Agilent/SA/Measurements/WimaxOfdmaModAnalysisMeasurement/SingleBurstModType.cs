// Stand-in for the host's SingleBurstModType: the modulation and coding of the single burst analysed.
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement {
    public enum SingleBurstModType {
        QPSK1By2, QPSK3By4, QAM16By12, QAM16By34, QAM64By12, QAM64By23, QAM64By34,
    }
}
