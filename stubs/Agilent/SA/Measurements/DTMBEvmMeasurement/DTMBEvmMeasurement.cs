// Stand-in for the host's DTMB EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    public class DTMBEvmMeasurement : MeasurementBase {
        public DTMBEvmMeasurement() : base("DTMB EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
