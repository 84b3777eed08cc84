// Stand-in for the engine's vector (VSA) measurement: a VSA measurement whose dictionary also holds the
// display preset the vector screen's View/Display keys set.
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.Vector {
    public class VectorMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { Standard, PaStatistical }

        public VectorMeasurement() : base("Vector") {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStringVector.PresetView, PresetViewType.Standard);
            RememberPresets();
        }
    }
}
