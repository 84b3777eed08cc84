// Stand-in for the host's DVB-T/H EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public class EVMDigitalVideoMeasurement : MeasurementBase {
        public EVMDigitalVideoMeasurement() : base("DVB-T/H EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
