// Stand-in for the host's WLAN in-band spurious measure methods: a triggered sweep, a guard-time measurement, or the GSM/EDGE and LTE methods.
namespace Agilent.SA.Measurements.WlanIbspMeasurement {
    public enum MeasureMethod {
        Triggered,
        Guard,
        GsmEdge,
        Lte,
    }
}
