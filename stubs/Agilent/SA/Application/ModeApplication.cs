// Stand-in for the host's running application (mode): the measurement it shows, the mode's name,
// its data dictionary, and the preset, swap and recall events. ModePreset raises Presetted as the
// application does after a mode preset: the dictionary's with SaveRecallTypeArgs, the application's
// with the boxed type as sender.
using System;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class ModeApplication : ApplicationBase, IApplication, IDataContainer {
        private readonly DataDictionary _data;
        private readonly List<IMeasurement> _measurements = new List<IMeasurement>();
        private IMeasurement _current;

        public ModeApplication(IMeasurement measurement, string name) : this(name) {
            CurrentMeasurement = measurement;
        }

        public ModeApplication(string name) {
            _data = new DataDictionary(name);
            ApplicationInfo = new ApplicationInfo(name, name.ToUpperInvariant());
        }

        public ApplicationInfo ApplicationInfo { get; private set; }
        public string Name { get { return ApplicationInfo.ScpiName; } }
        public IDataDictionary DataDictionary { get { return _data; } }
        public IList<IMeasurement> Measurements { get { return _measurements; } }

        public override IMeasurement CurrentMeasurement {
            get { return _current; }
            set {
                _current = value;
                if (value != null && !_measurements.Contains(value)) _measurements.Add(value);
                MeasurementSwappedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public IMeasurement GetMeasurement(string name) {
            return _measurements.Find(m => m.Name == name);
        }

        public event EventHandler Presetted;
        public event EventHandler MeasurementSwappedEvent;
        public event EventHandler StateRecalling;
        public event EventHandler StateRecalled;

        /// <summary>Makes this the application the instrument runs (the application container's current one).</summary>
        public void MakeCurrent() {
            ApplicationContainer c = InstrumentServiceProvider.GetService<IApplicationContainer>() as ApplicationContainer;
            if (c != null) c.CurrentApplication = this;
        }

        /// <summary>A mode preset finished: the dictionary's listeners, then the application's.</summary>
        public void ModePreset(SaveRecallType type) {
            _data.OnPresetted(type);
            Presetted?.Invoke(type, EventArgs.Empty);
        }

        /// <summary>A state recall: StateRecalling before, StateRecalled after.</summary>
        public void Recall(Action recall) {
            StateRecalling?.Invoke(this, EventArgs.Empty);
            if (recall != null) recall();
            StateRecalled?.Invoke(this, EventArgs.Empty);
        }

        public ModeApplication(IMeasurement measurement) : this(measurement, measurement.Name) {
        }

        public event EventHandler Presetting;

        /// <summary>Mode preset: Presetting, the measurement's preset, then Presetted.</summary>
        public void Preset(Action preset) {
            Presetting?.Invoke(this, EventArgs.Empty);
            preset?.Invoke();
            Presetted?.Invoke(this, EventArgs.Empty);
        }

        public void OnStateRecalled() { StateRecalled?.Invoke(this, EventArgs.Empty); }
    }
}
