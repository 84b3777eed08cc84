// Stand-in for the host's ISDB-T X scale choice of the channel impulse response.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum XScaleTypeForCIR {
        Time, Distance, SubCarrier,
    }
}
