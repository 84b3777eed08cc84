// Stand-in for the host's normalize Y reference state: the amplitude axis adjustment shown or hidden, or the reference to move.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum AdjustNormalizeYRefValueEnum {
        Hide, Show, toMeasuredYRef, toNormalizeYRef,
    }
}
