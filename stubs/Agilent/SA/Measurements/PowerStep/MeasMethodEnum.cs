// Stand-in for the host's power step measurement method.
namespace Agilent.SA.Measurements.PowerStep {
    public enum MeasMethodEnum {
        Waveform,
        ChipPower,
        MEM_WAVEFORM = Waveform,
        TOTAL = Waveform,
        MEM_CHIP_POW = ChipPower,
    }
}
