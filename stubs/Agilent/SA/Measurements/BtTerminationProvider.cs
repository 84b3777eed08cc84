// Stand-in for the host's termination provider of the connectivity measurements: the signal analysis measurements' unit suffixes.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class BtTerminationProvider : SOAppsTerminationProvider {
        public BtTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
