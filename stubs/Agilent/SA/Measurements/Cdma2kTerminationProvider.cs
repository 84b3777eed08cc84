// Stand-in for the host's termination provider of the cdma2000 measurements: the signal analysis measurements' unit suffixes.
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements {
    public class Cdma2kTerminationProvider : SOAppsTerminationProvider {
        public Cdma2kTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
