// Stand-in for the host's power step measurement helpers.
namespace Agilent.SA.Measurements.PowerStep {
    public static class PowerStepMeasUtils {
        /// <summary>A measure interval shorter than a whole slot (in slots) measures each half slot.</summary>
        public static bool IsHalfslotMode(double measIntervalSlots) {
            return measIntervalSlots < 1.0;
        }
    }
}
