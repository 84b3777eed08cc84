// Stand-in for the host's CMMB EVM FFT start position within the guard interval, in eighths.
namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public enum FFTStartPosEnum {
        Pos0_8Samples,
        Pos1_8Samples,
        Pos2_8Samples,
        Pos3_8Samples,
        Pos4_8Samples,
        Pos5_8Samples,
        Pos6_8Samples,
        Pos7_8Samples,
        Pos8_8Samples,
    }
}
