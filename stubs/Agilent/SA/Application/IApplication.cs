// Stand-in for the host's IApplication: a running application (mode) and the measurement it shows.
namespace Agilent.SA.Application {
    public interface IApplication {
        IMeasurement CurrentMeasurement { get; }
        /// <summary>A mode preset; the sender is the boxed SaveRecallType.</summary>
        event System.EventHandler Presetted;
        event System.EventHandler MeasurementSwappedEvent;
        event System.EventHandler StateRecalling;
        event System.EventHandler StateRecalled;
        ApplicationInfo ApplicationInfo { get; }
        // Raised around a mode preset and after a state is recalled.
        event System.EventHandler Presetting;
    }
}
