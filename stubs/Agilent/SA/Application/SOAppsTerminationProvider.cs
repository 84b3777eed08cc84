// Stand-in for the host's SOAppsTerminationProvider: the unit suffixes of a measurement application's values (the base's plain units).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Application {
    public class SOAppsTerminationProvider : TerminationsProvider {
        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
        }
    }
}
