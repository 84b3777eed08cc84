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
        /// <summary>The mode's name (its SCPI name, such as "LTEVSA").</summary>
        string Name { get; }
        /// <summary>The mode's measurement of that name, or null.</summary>
        IMeasurement GetMeasurement(string name);
        // Raised before a mode preset.
        event System.EventHandler Presetting;
        /// <summary>The mode's settings.</summary>
        Agilent.SA.InstInterfaces.IDataDictionary DataDictionary { get; }
    }
}
