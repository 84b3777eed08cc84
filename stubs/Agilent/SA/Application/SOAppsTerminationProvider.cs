// Stand-in for the host's unit terminations of the signal analysis measurements: the units offered when a value is entered (as the plain terminations).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class SOAppsTerminationProvider : TerminationsProvider {
        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
