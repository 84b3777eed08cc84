// Stand-in for the host's CMMB EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement {
    public class CMMBEvmMeasurement : MeasurementBase {
        public CMMBEvmMeasurement() : base("CMMB EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
