// Stand-in for the host's Bluetooth in-band spurious measurement (in the namespace the screen imports; a class in its own namespace would hide that namespace from the files that name its types through it): its data dictionary holds every setting and result the presentation reads.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SweptBT {
    public class IbspMeasurement : MeasurementBase {
        public IbspMeasurement() : base("IBSP") {
            IDataDictionary d = DataDictionary;
            RememberPresets();
        }
    }
}
