// Stand-in for the host's ISDB-T FFT start position in the guard interval, in eighths.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum FFTStartPosEnum {
        CpPosition0_of_8, CpPosition1_of_8, CpPosition2_of_8, CpPosition3_of_8, CpPosition4_of_8, CpPosition5_of_8, CpPosition6_of_8, CpPosition7_of_8, CpPosition8_of_8,
        GI0 = CpPosition0_of_8, GI1 = CpPosition1_of_8, GI2 = CpPosition2_of_8, GI3 = CpPosition3_of_8, GI4 = CpPosition4_of_8, GI5 = CpPosition5_of_8, GI6 = CpPosition6_of_8, GI7 = CpPosition7_of_8, GI8 = CpPosition8_of_8,
    }
}
