// Stand-in for the host's ISDB-T transmission mode (1, 2, 3).
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum IsdbtEvmMode {
        Mode1 = 1, Mode2, Mode3,
    }
}
