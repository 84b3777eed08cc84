// Stand-in for the host's termination provider of the digital video measurements: the signal analysis one (SOAppsTerminationProvider).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class DVBTerminationProvider : SOAppsTerminationProvider {
        public DVBTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
