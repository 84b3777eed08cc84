// Stand-in for the host's termination provider of the signal analysis measurements: the unit suffixes a user may type after an amplitude, led by the measurement's Y axis unit.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class SOAppsTerminationProvider : TerminationsProvider {
        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
        }

        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
            IAmplitudeUnitParameter unit = _data == null ? null : _data.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
            if (unit != null && System.Array.IndexOf(displayTerms, unit.FormattedValue) >= 0)
                defaultTerm = unit.FormattedValue;
        }
    }
}
