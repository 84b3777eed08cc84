// Stand-in for the host's ISDB-T measurement settings holder: the transmission mode (1, 2, 3) under its own name.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public static class ISDBTEvmMeaurment {
        public enum Mode {
            Mode1 = 1, Mode2, Mode3,
        }
    }
}
