// Stand-in for the host's YAxisUnitsStateFactory: the name of a Y axis unit.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public static class YAxisUnitsStateFactory {
        public static string ConvertYAxisUnitToString(IAmplitudeUnitParameter unit) {
            return unit == null ? "dBm" : unit.FormattedValue;
        }
    }
}
