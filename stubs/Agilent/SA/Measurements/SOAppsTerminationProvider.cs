// Stand-in for the host's termination provider of the signal analysis measurements: the base units, except the
// parameters named in its special cases, which get the unit choices set there.
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements {
    public class SOAppsTerminationProvider : TerminationsProvider {
        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
            SpecialRelativeAmplitudeCases = new Dictionary<string, TerminationSet>();
            SpecialDoubleCases = new Dictionary<string, TerminationSet>();
            SpecialCases = new Dictionary<string, TerminationSet>();
        }

        public Dictionary<string, TerminationSet> SpecialRelativeAmplitudeCases { get; private set; }
        public Dictionary<string, TerminationSet> SpecialDoubleCases { get; private set; }
        public Dictionary<string, TerminationSet> SpecialCases { get; private set; }

        private bool Special(Dictionary<string, TerminationSet> cases, IDataObject obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            TerminationSet set;
            if (obj != null && (cases.TryGetValue(obj.Key, out set) || SpecialCases.TryGetValue(obj.Key, out set))) {
                displayTerms = set.displayTerms;
                actualTerms = set.actualTerms;
                defaultTerm = set.defaultTerm;
                return true;
            }
            displayTerms = actualTerms = null;
            defaultTerm = null;
            return false;
        }

        public override void GetTermination(IAmplitudeParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            if (!Special(SpecialRelativeAmplitudeCases, obj, out displayTerms, out actualTerms, out defaultTerm))
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            IDataObject data = obj as IDataObject;
            if (!Special(obj is IRelativeAmplitudeParameter ? SpecialRelativeAmplitudeCases : SpecialDoubleCases, data, out displayTerms, out actualTerms, out defaultTerm))
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }
    }
}
