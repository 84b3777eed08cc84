// Stand-in for the host's termination provider of the digital video monitor screens: the signal
// analysis one (SOAppsTerminationProvider).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class DVBMonTerminationProvider : SOAppsTerminationProvider {
        public DVBMonTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
