// Stand-in for the host's termination provider of the signal analysis measurements: the unit suffixes a user may type after an amplitude, led by the measurement's Y axis unit;
// the parameters named in its special cases (by key) get the unit choices set there.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using System.Collections.Generic;

namespace Agilent.SA.Measurements {
    public class SOAppsTerminationProvider : TerminationsProvider {
        /// <summary>A phase noise level: dBc per hertz (the name as the host spells it).</summary>
        public static readonly TerminationSet TermDbmPerHelts = new TerminationSet(new[] { "dBc/Hz" }, new[] { "" }, "");

        public SOAppsTerminationProvider(IDataDictionary data) : base(data) {
        }

        /// <summary>Terminations for double parameters, by the parameter's key.</summary>
        public Dictionary<string, TerminationSet> SpecialDoubleCases { get; } = new Dictionary<string, TerminationSet>();

        /// <summary>Terminations for relative amplitude parameters, by the parameter's key.</summary>
        public Dictionary<string, TerminationSet> SpecialRelativeAmplitudeCases { get; } = new Dictionary<string, TerminationSet>();

        /// <summary>Terminations for any parameter, by the parameter's key.</summary>
        public Dictionary<string, TerminationSet> SpecialCases { get; } = new Dictionary<string, TerminationSet>();

        /// <summary>The parameter named by key is a normalized level: it takes dB.</summary>
        public void AddToNormalizeCases(string key) {
            SpecialCases[key] = new TerminationSet(new[] { "dB" }, new[] { "dB" }, "dB");
        }

        private bool Special(Dictionary<string, TerminationSet> cases, IDataObject obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            TerminationSet set;
            if (obj != null && obj.Key != null && (cases.TryGetValue(obj.Key, out set) || SpecialCases.TryGetValue(obj.Key, out set))) {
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
            if (Special(SpecialRelativeAmplitudeCases, obj, out displayTerms, out actualTerms, out defaultTerm))
                return;
            base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
            IAmplitudeUnitParameter unit = _data == null ? null : _data.SafeGetIfExists<IAmplitudeUnitParameter>("Y Axis Unit");
            if (unit != null && System.Array.IndexOf(displayTerms, unit.FormattedValue) >= 0)
                defaultTerm = unit.FormattedValue;
        }

        public override void GetTermination(IDoubleParameter obj, out string[] displayTerms, out string[] actualTerms, out string defaultTerm) {
            if (!Special(obj is IRelativeAmplitudeParameter ? SpecialRelativeAmplitudeCases : SpecialDoubleCases, obj, out displayTerms, out actualTerms, out defaultTerm))
                base.GetTermination(obj, out displayTerms, out actualTerms, out defaultTerm);
        }
    }
}
