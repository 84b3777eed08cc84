// Stand-in for the host's ScaleType: the Y scale of the DVB-T2 error traces, under the names the code gives them.
namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public enum ScaleType {
        Log,
        MER,
        EVM,
    }
}
