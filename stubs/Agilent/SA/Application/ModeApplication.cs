// Stand-in for the host's running application (mode): the measurement the start shows and the mode's name; its settings are the measurement's dictionary; it tells when the mode is preset or a state recalled.
using System;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class ModeApplication : IApplication, IDataContainer {
        public ModeApplication(IMeasurement measurement, string name) {
            CurrentMeasurement = measurement;
            ApplicationInfo = new ApplicationInfo(name, name.ToUpperInvariant());
        }

        public ModeApplication(IMeasurement measurement) : this(measurement, measurement.Name) {
        }

        public IMeasurement CurrentMeasurement { get; private set; }
        public ApplicationInfo ApplicationInfo { get; private set; }
        public IDataDictionary DataDictionary { get { return CurrentMeasurement.DataDictionary; } }

        public event EventHandler Presetting;
        public event EventHandler Presetted;
        public event EventHandler StateRecalled;

        /// <summary>Mode preset: Presetting, the measurement's preset, then Presetted.</summary>
        public void Preset(Action preset) {
            Presetting?.Invoke(this, EventArgs.Empty);
            preset?.Invoke();
            Presetted?.Invoke(this, EventArgs.Empty);
        }

        public void OnStateRecalled() { StateRecalled?.Invoke(this, EventArgs.Empty); }
    }
}
