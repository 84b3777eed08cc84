// Stand-in for the host's termination provider of the TD-SCDMA measurements: the signal analysis measurements' unit suffixes.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class TdscdmaTerminationProvider : SOAppsTerminationProvider {
        public TdscdmaTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
