// Stand-in for the host's RangePreset choices of the FrequencyScan measurement: the CISPR bands a range preset key stands for.
namespace Agilent.SA.Measurements.FrequencyScan {
    public enum RangePreset {
        CISPRA,
        CISPRB,
        CISPRC,
        CISPRD,
        CISPRCD,
        CISPRE,
    }
}
