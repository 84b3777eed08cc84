// Stand-in for the host's Digital CATV EVM measurement: its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public class DigitalCATVEvmMeasurement : MeasurementBase {
        public DigitalCATVEvmMeasurement() : base("Digital CATV EVM") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
