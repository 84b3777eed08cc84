// Stand-in for the host's power step (power control) measurement: its dictionary of settings and results, and the slots' powers and phases
// computed from those settings.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PowerStep {
    public class PowerStepMeas : MeasurementBase {
        public PowerStepMeas() : base("PowerStep") {
            RememberPresets();
        }

        public object SyncRoot { get { return DisplaySyncRoot; } }
    }
}
