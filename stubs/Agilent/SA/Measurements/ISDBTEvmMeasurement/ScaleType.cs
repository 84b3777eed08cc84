// Stand-in for the host's ISDB-T Y scale type (log or linear).
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum ScaleType {
        Log, Linear,
        LOG = Log, Logarithmic = Log,
    }
}
