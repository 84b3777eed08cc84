// Stand-in for the host's power step measurement method.
namespace Agilent.SA.Measurements.PowerStep {
    public enum MeasMethodEnum {
        ChipPower,
        MEM_CHIP_POW,
        MEM_WAVEFORM,
        TOTAL,
        Waveform,
    }
}
