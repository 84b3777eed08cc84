// Stand-in for the host's termination provider of the signal analysis measurements: the unit suffixes a user may type after an amplitude, led by the measurement's Y axis unit.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Collections.Generic;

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
        public class TerminationSet {
            public string[] displayTerms;
            public string[] actualTerms;
            public string defaultTerm;

            public TerminationSet(string[] disp, string[] act, string def) {
                displayTerms = disp;
                actualTerms = act;
                defaultTerm = def;
            }
        }

        /// <summary>Terminations for double parameters, by the parameter's key.</summary>
        public Dictionary<string, TerminationSet> SpecialDoubleCases { get; } = new Dictionary<string, TerminationSet>();

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            TerminationSet set;
            if (obj != null && obj.Key != null && SpecialDoubleCases.TryGetValue(obj.Key, out set)) {
                displayTerms = set.displayTerms;
                actualTerms = set.actualTerms;
                defaultTerm = set.defaultTerm;
                return;
            }
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }
    }
}
