// Stand-in for the host's cdma2000 code domain result kind: code powers relative to the total or absolute,
// the modulation quality results and the chip power.
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum MeasResultsType {
        Relative,
        Absolute,
        ModQuality,
        ChipPower,
        Normalized = Relative,
    }
}
