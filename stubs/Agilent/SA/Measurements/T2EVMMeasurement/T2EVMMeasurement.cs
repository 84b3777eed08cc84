// Stand-in for the host's DVB-T2 EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement {
    public class T2EVMMeasurement : MeasurementBase {
        public T2EVMMeasurement() : base("DVB-T2 EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
