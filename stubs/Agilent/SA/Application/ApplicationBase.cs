// Stand-in for the host's base of a running application (mode): the measurement it shows, and the
// saving of the settings that persist across power cycles (kept here as a count of saves: the host's
// non-volatile store is not here).
namespace Agilent.SA.Application {
    public abstract class ApplicationBase {
        public abstract IMeasurement CurrentMeasurement { get; set; }

        /// <summary>How many times the power-on persistent settings were saved.</summary>
        public int PowerOnPersistentSaves { get; private set; }

        public virtual void SavePowerOnPersistents() {
            PowerOnPersistentSaves++;
        }
    }
}
