// Stand-in for the host's IBEM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IbemMeasurement {
    public class IbemMeasurement : MeasurementBase {
        public IbemMeasurement() : base("IBEM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
