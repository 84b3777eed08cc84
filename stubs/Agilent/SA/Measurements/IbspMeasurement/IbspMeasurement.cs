// Stand-in for the host's IBSP measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IbspMeasurement {
    public class IbspMeasurement : MeasurementBase {
        public IbspMeasurement() : base("IBSP") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
