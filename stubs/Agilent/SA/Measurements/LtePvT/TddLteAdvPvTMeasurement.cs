// Stand-in for the host's LTE-Advanced TDD power vs time measurement: the LTE-Advanced one on a TDD signal.
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LtePvT {
    public class TddLteAdvPvTMeasurement : LteAdvPvTMeasurement {
        public TddLteAdvPvTMeasurement() : base("PVT", LteDuplexDivisionMode.Tdd) {
        }
    }
}
