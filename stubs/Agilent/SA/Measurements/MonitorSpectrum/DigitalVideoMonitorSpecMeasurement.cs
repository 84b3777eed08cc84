// Stand-in for the host's monitor spectrum of the digital video modes: the monitor with the radio
// standard the digital video bar shows, in a dictionary whose parent is named by the mode (DVB
// frequency panels choose by that name).
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum {
    public class DigitalVideoMonitorSpecMeasurement : MonitorSpecMeasurement {
        public DigitalVideoMonitorSpecMeasurement(string mode) {
            IDataDictionary d = DataDictionary;
            ((DataDictionary)d).Parent = new DataDictionary(mode);
            d[Agilent.SA.Names.RadioStandard] = new EnumParameter(Agilent.SA.Names.RadioStandard, typeof(RadioStandard), RadioStandard.None);
            GpsaParameters.RememberPresets(d);
        }
    }
}
