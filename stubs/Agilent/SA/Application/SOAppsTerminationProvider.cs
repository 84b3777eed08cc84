// Stand-in for the host's termination provider of the measurement applications: the unit suffixes offered for an entry, with special cases by parameter key.
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Application {
    public class SOAppsTerminationProvider : TerminationsProvider {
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

        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
        }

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
