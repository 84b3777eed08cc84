// Stand-in for the host's measurement base class: a named measurement with its data dictionary,
// parameter groups and display lock. A measurement stand-in fills its dictionary (with
// GpsaParameters' helpers) and calls RememberPresets; Restore Meas Defaults (Preset) puts every
// parameter back to the value it had then.
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class MeasurementBase : Agilent.SA.Application.MeasurementBase, IMeasurement, IDataContainer {
        private readonly DataDictionary _data;
        private readonly Hashtable _paramGroups = new Hashtable();
        private readonly object _displaySyncRoot = new object();

        public MeasurementBase(string name) {
            _data = new DataDictionary(name);
            // The stand-in instrument has no auto-ranging hardware (the attenuation and range panels ask).
            _data["IsAutoRangingEquipped"] = new BooleanParameter("IsAutoRangingEquipped", false);
        }

        public string Name { get { return _data.Name; } }
        /// <summary>The remote command name: the measurement's name without spaces, unless a measurement gives its own.</summary>
        public virtual string ScpiName { get { return Name.Replace(" ", ""); } }
        public IDataDictionary DataDictionary { get { return _data; } }
        public Hashtable ParamGroups { get { return _paramGroups; } }
        public object DisplaySyncRoot { get { return _displaySyncRoot; } }
        /// <summary>The lock of the measurement's data (the one its dictionary shares).</summary>
        public object SyncRoot { get { return Keysight.SA.Data.DataObject.SyncRoot; } }
        public IApplication ParentApplication {
            get { return _application ?? (_application = new ModeApplication(this)); }
            set { _application = value; }
        }
        public IBooleanParameter ContinuousMode { get; } = new BooleanParameter("Continuous Mode", true);
        /// <summary>What the measurement supports (amplitude corrections, ...).</summary>
        public IMeasConfig MeasConfig { get; } = new MeasConfig();
        /// <summary>The name of the application (mode) the measurement belongs to.</summary>
        public virtual string ApplicationName { get { return "SA"; } }

        public IBooleanParameter AverageState { get { return DataDictionary["Average State"] as IBooleanParameter; } }
        public IIntParameter AverageCounter { get { return DataDictionary["Average Counter"] as IIntParameter; } }
        public IIntParameter AverageNumber { get { return DataDictionary["Average Number"] as IIntParameter; } }
        public bool IsCounterSurpassed {
            get { return AverageCounter != null && AverageNumber != null && AverageCounter.Value >= AverageNumber.Value; }
        }
        public event EventHandler CounterSurpassed;

        private IApplication _application;


        /// <summary>Records the dictionary's present values as the ones Preset restores.</summary>
        protected void RememberPresets() {
            GpsaParameters.RememberPresets(_data);
        }

        /// <summary>Records the given dictionary's present values as the ones Preset restores.</summary>
        protected static void RememberPresets(IDataDictionary d) {
            GpsaParameters.RememberPresets(d);
        }

        /// <summary>Restore Meas Defaults: every setting back to its preset.</summary>
        public override void Preset() {
            _data.OnPresetting();
            GpsaParameters.Preset(_data);
            _data.OnPresetted();
        }

        protected void OnCounterSurpassed() {
            CounterSurpassed?.Invoke(this, EventArgs.Empty);
        }
        public bool IsPrepared { get { return true; } }

        /// <summary>Stops the measurement and starts it again; a measurement that computes its results does so anew.</summary>
        public virtual void AbortAndRestart() {
        }
    }
}
