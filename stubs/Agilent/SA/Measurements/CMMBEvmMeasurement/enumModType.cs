// Stand-in for the host's CMMB EVM modulation of the demodulated channel.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum enumModType {
        DiversityBPSK,
        DiversityQPSK,
        D16QAM,
    }
}
