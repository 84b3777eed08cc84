// Stand-in for the host's ISDB-T X scale choice of the subcarrier traces.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum XScaleType {
        SubCarrier, Freq,
        Carrier = SubCarrier, Sub_Carrier = SubCarrier, Subcarrier = SubCarrier,
    }
}
