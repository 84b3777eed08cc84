// Stand-in for the host's swept measurement front end shared by the spectrum power measurements
// (TOI, harmonics, SEM, spurious emissions, ...): the dictionary starts with every swept SA setting
// of the stand-in analyzer (frequency, span, bandwidths, sweep, amplitude, trigger, traces, markers),
// live and coupled as in the swept SA; a measurement adds its own settings and results.
using System;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class SweptMeasurementBase : MeasurementBase {
        private readonly GPSAMeasurement _swept = new GPSAMeasurement();

        public SweptMeasurementBase(string name) : base(name) {
            IDataDictionary from = _swept.DataDictionary;
            DataDictionary d = (DataDictionary)DataDictionary;
            foreach (string key in new System.Collections.Generic.List<string>(((DataDictionary)from).Names))
                d[key] = from[key];
            foreach (System.Collections.DictionaryEntry e in _swept.ParamGroups)
                ParamGroups[e.Key] = e.Value;
            d["MeasPreset"] = new EventHandler((s, e) => Preset());
            // The measurement bar of these measurements names the free-run trigger FreeRun.
            GpsaParameters.Enum(d, "TriggerSource", Agilent.SA.Types.TriggerSource.FreeRun);
        }

        /// <summary>The swept analyzer behind the measurement: its engine sweeps the traces.</summary>
        public GPSAMeasurement Swept { get { return _swept; } }

        /// <summary>A setting of the dictionary as a number (a parameter's value).</summary>
        protected double Number(string name) {
            IDataObject p = DataDictionary[name] as IDataObject;
            return p == null ? 0 : Convert.ToDouble(p.Value);
        }

        /// <summary>Calls handler after each change of the named settings.</summary>
        protected void Follow(EventHandler handler, params string[] names) {
            foreach (string name in names) {
                IDataObject p = DataDictionary[name] as IDataObject;
                if (p != null) p.AfterValueChanged += handler;
            }
        }
    }
}
