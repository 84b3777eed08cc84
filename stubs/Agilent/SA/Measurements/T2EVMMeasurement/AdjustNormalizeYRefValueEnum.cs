// Stand-in for the host's AdjustNormalizeYRefValueEnum: how the DVB-T2 normalized amplitude axis is adjusted, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum AdjustNormalizeYRefValueEnum {
        Reg,
        Norm,
        NoAdjust,
        AdjustToTopGraticuleLine,
    }
}
