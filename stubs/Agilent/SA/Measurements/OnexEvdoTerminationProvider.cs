// Stand-in for the host's termination provider of the 1xEV-DO measurements: the signal analysis measurements' unit suffixes.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class OnexEvdoTerminationProvider : SOAppsTerminationProvider {
        public OnexEvdoTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
