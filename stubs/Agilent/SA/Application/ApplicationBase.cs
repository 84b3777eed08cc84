// Stand-in for the host's application base class: the running application (mode) that a view's
// IApplicationView.Application is, and the measurement it shows; the start's ModeApplication derives from it.
namespace Agilent.SA.Application {
    public abstract class ApplicationBase {
        public abstract IMeasurement CurrentMeasurement { get; set; }

        /// <summary>The instrument writes the power-on persistent settings to its own store;
        /// the stand-in has no such store, so the settings stay in the data dictionaries.</summary>
        public void SavePowerOnPersistents() {
        }
    }
}
