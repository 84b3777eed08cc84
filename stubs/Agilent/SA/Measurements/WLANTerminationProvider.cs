// Stand-in for the host's termination provider of the WLAN measurements: the signal analysis measurements' unit suffixes.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class WLANTerminationProvider : SOAppsTerminationProvider {
        public WLANTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
