// Stand-in for the host's ISDB-T EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public class ISDBTEvmMeasurement : MeasurementBase {
        public ISDBTEvmMeasurement() : base("ISDB-T EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
