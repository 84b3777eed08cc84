// Stand-in for the host's OffsetPowerRefType enum: what an offset's relative power is taken from.
namespace Agilent.SA.Measurements.Acpr {
    public enum OffsetPowerRefType {
        Carrier,
        Adjacent,
        Cumulative,
        Total,
        Normal,
    }
}
