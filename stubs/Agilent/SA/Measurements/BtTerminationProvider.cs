// Stand-in for the host's termination provider of the Bluetooth measurements: the signal analysis one (SOAppsTerminationProvider).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class BtTerminationProvider : SOAppsTerminationProvider {
        public BtTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
